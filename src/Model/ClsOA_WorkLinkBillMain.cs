/*
 * Holds one bill header as public fields. Unlike the other header classes here, it has no
 * sub-type, check-flow IDs or close flag, and it stores the sender, receiver, copy and re-transmit
 * people as strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工作联系单主表
    /// </summary>
    public class ClsOA_WorkLinkBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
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
        public string HDeleteDate;
        public string HDeleteMan;
        public string HDescription;
        public string HContext;
        public long HDeptID;
        public string HSendMan;
        public string HReceiveMan;
        public string HCopyMan;
        /// <summary>
        /// HHasten is an int and HEvaluateStatusID a long, so both start at zero on a new instance.
        /// </summary>
        public int HHasten;
        public string HLevel;
        public string HReTransmitMan;
        public string HSendType;
        public long HEvaluateStatusID;
        /// <summary>
        /// HCommDate is a second DateTime besides HDate, and both read DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime HCommDate;
    }
}
