/*
 * Groups the values of one detail row as public mutable fields with no logic. Unset numbers read
 * 0, strings null, HCloseType false, and HEntryCloseDate and HScanDate DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 生产分包单明细
    /// </summary>
    public class ClsSc_PackDoubleBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public long HSourceID;
        public long HEquipID;
        public long HGroupID;
        public long HWorkerID;
        public DateTime HScanDate;
        /// <summary>
        /// The three barcode strings are independent; none is derived from another here.
        /// </summary>
        public string HBarCode;
        public string HBarCode_Pack;
        public string HBarCode_PackNew;
    }
}
