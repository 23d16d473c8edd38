/*
 * Holds a bill header with the shared bill, check-flow and audit fields. It adds employee and
 * department IDs and numbers, address, explanation, inner bill number, out and back times and use
 * counters. It has no logic.
 */
using System;

namespace Model
{
    /// <summary>
    /// 出车申请表主表
    /// </summary>
    public class ClsPay_CarOutApplyBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
        public long HEmpID;
        /// <summary>
        /// HEmpNumber and HDeptNumber sit beside HEmpID and HDeptID, and nothing keeps a number
        /// matched to its ID.
        /// </summary>
        public string HEmpNumber;
        public long HDeptID;
        public string HDeptNumber;
        public string HAddress;
        public string HExplanation;
        public string HInnerBillNo;
        /// <summary>
        /// HOutTime and HBackTime are DateTime here but strings in ClsOF_UseCarQuestBillMain. They
        /// read DateTime.MinValue until set.
        /// </summary>
        public DateTime HOutTime;
        public DateTime HBackTime;
        public long HUseTimes;
        public long HOutMark;
        public long HUseMark;
        public long HBackMark;
    }
}
