/*
 * Holds one message header as public fields with no logic and no status or approval-flow fields.
 * HSendMan and HReceiveMan are strings, and the four HRelation fields refer to another bill by
 * value only. Every audit date is a string, while HDate is a DateTime.
 */
using System;

namespace Model
{
    /// <summary>
    /// 个人消息主表
    /// </summary>
    public class ClsOA_EmpMessageBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public string HDescription;
        public string HSendMan;
        public string HReceiveMan;
        public long HRelationInterID;
        public long HRelationEntryID;
        public string HRelationBillNo;
        public string HRelationBillType;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
