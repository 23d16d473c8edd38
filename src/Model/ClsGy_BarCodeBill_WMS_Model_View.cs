/*
 * Holds a flattened barcode row that pairs many IDs with a name or number field beside them. No
 * member keeps an ID and its name in step, so both must be filled together.
 */
using System;

namespace Model
{
    public class ClsGy_BarCodeBill_WMS_Model_View
    {
        public long HItemID;
        public string HBarCode;
        public string HBarCodeType;
        public string HBatchNo;
        public long HMaterID;
        public string HMaterNumber;
        public string HMaterName;
        public string HMaterModel;
        public long HUnitID;
        public string HUnitName;
        public double HQty;
        /// <summary>
        /// HinitQty is spelled with a lowercase i, and HSTOCKORGID and HOWNERID are all upper case.
        /// Any code matching fields by name must use these exact spellings.
        /// </summary>
        public double HinitQty;
        public long HSupID;
        public string HSupName;
        public long HGroupID;
        public string HGroupName;
        public long HDeptID;
        public string HDeptName;
        public string HRemark;
        public string HSourceBillNo;
        public string HBarCodeStatus;
        public string HSourceBillType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public long HWHID;
        public string HWHName;
        public DateTime HDate;
        public long HInstructID;
        public string HInstructNo;
        public long HSeOrderBillID;
        public string HSeOrderBillNo;
        public long HAuxPropID;
        public string HAuxPropName;
        public string HMTONo;
        public long HSTOCKORGID;
        public long HOWNERID;
    }
}
