/*
 * Holds one detail line of a scheduling bill as public mutable fields. HQty, HTimes and HUseTimes
 * are long, so fractional values must be cast, and (long)2.5 truncates to 2.
 */
using System;

namespace Model
{
    /// <summary>
    /// 排程派工单明细
    /// </summary>
    public class ClsSc_WorkBillAutoSortBillSub
    {
        public long HEntryID;
        public bool HLocked;
        public DateTime HMasterDate;
        public DateTime HDate;
        public long HQty;
        public long HTimes;
        public long HUseTimes;
        public long HStatusTag;
        public long HiForeColor;
        public long HiBackColor;
        public string HRemark;
        public DateTime HBTimes;
        public DateTime HETimes;
        public double HInStockDays;
        public long HInterID;
        public string HCloseMan;
        public bool HCloseType;
        public long HRelationInterID;
    }
}
