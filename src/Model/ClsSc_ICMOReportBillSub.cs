/*
 * Detail line made only of public fields. HQty, HQtyMust, HBadCount and HWasterQty are doubles,
 * but HTimes is a float with about seven significant digits. For example, a value of 123456789
 * would be stored as 123456792.
 */
using System;

namespace Model
{
    /// <summary>
    /// 生产汇报单明细
    /// </summary>
    public class ClsSc_ICMOReportBillSub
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
        /// <summary>
        /// HCloseType is a bool, so every new line starts as false until it is set.
        /// </summary>
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HWorkerID;
        public string HWorkerNumber;
        public long HSourceID;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public float HTimes;
        public double HQty;
        public double HQtyMust;
        public double HBadCount;
        public double HWasterQty;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        public long HICMOInterID;
        public string HICMOBillNo;
        public string HBarCode;
    }
}
