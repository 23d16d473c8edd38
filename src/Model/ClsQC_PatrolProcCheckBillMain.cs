/*
 * Carries the header of a patrol inspection bill as public fields without logic. Besides the
 * shared bill fields it holds HICMO and HProcExch ids, bill numbers and quantities. It has no
 * HCheckQty, HRightQty or HBadQty, unlike the other inspection headers.
 */
using System;

namespace Model
{
    /// <summary>
    /// 巡检单主表
    /// </summary>
    public class ClsQC_PatrolProcCheckBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public int HBillStatus;
        public string HBillType;
        public string HBillSubType;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
        public long HSourceID;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HICMOQty;
        /// <summary>
        /// Both the id pair and HProcExchBillNo are stored, so callers have to keep them consistent
        /// themselves.
        /// </summary>
        public long HProcExchInterID;
        public long HProcExchEntryID;
        public string HProcExchBillNo;
        public long HProcExchQty;
        public long HMaterID;
        public long HFirstCheckEmp;
    }
}
