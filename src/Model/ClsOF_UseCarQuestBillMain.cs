/*
 * Holds a bill header with employee, department and car IDs, address and explanation, out and back
 * time strings and counters, followed by the shared bill, check-flow and audit fields. No field is
 * computed from another.
 */
using System;

namespace Model
{
    /// <summary>
    /// 用车申请单主表
    /// </summary>
    public class ClsOF_UseCarQuestBillMain
    {
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HEmpID;
        public long HDeptID;
        public string HAddress;
        public string HExplanation;
        public string HInnerBillNo;
        public long HCarID;
        /// <summary>
        /// HOutTime and HBackTime are strings here, but the fields of the same names in
        /// ClsPay_CarOutApplyBillMain are DateTime. Copying between the two records needs a parse.
        /// </summary>
        public string HOutTime;
        public string HBackTime;
        public long HUseTimes;
        public long HOutMark;
        public long HBackMark;
        public long HUseMark;
        public long HInterID;
        public string HBillType;
        public string HBillSubType;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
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
    }
}
