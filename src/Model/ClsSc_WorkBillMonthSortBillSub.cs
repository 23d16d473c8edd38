/*
 * Holds one detail line of a planning bill as public mutable fields. It matches the scheduling
 * detail except that HInStockDays is absent, and HQty, HTimes and HUseTimes are long whole
 * numbers.
 */
using System;

namespace Model
{
    /// <summary>
    /// 主生产计划预测明细
    /// </summary>
    public class ClsSc_WorkBillMonthSortBillSub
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
        public long HInterID;
        public string HCloseMan;
        public bool HCloseType;
        public long HRelationInterID;
    }
}
