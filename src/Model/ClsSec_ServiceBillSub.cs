/*
 * Holds one detail row as public fields without logic, carrying two parallel close states plus
 * HQtyBack, HBackMaterID and HBackBatchNo.
 */
using System;

namespace Model
{
    /// <summary>
    /// 服务单明细
    /// </summary>
    public class ClsSec_ServiceBillSub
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
        public long HWHID;
        public double HQtyMust;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public double HRelMoney;
        public string HBatchNo;
        public long HExpenseStatusID;
        public string HBarCode;
        /// <summary>
        /// HCloseManL, HRelationQtyL and HCloseTypeL form a second set alongside HCloseMan,
        /// HRelationQty and HCloseType; nothing here ties either set to the other.
        /// </summary>
        public string HCloseManL;
        public double HRelationQtyL;
        public bool HCloseTypeL;
        /// <summary>
        /// HBackMaterID and HBackBatchNo are separate from HMaterID and HBatchNo, so the two pairs
        /// may hold different values.
        /// </summary>
        public double HQtyBack;
        public long HBackMaterID;
        public string HBackBatchNo;
    }
}
