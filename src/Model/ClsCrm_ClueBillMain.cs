/*
 * Holds one clue record as public fields only, with no constructor, methods or checks, so callers
 * assign every value directly; a new instance starts with zero numbers, null strings, false for
 * HCloseType and DateTime's default for HDate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 线索主表
    /// </summary>
    public class ClsCrm_ClueBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        /// <summary>
        /// HDate is the only DateTime field; the other dates, such as HMakeDate and HMainBeginDate,
        /// are plain strings that no code here parses or checks.
        /// </summary>
        public DateTime HDate;
        public string HBillNo;
        /// <summary>
        /// HBillStatus is an int, while the ID fields around it are long.
        /// </summary>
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
        public long HDeptID;
        public long HInfoFromID;
        public long HCusID;
        public string HClueContext;
        public string HLinkMan;
        public string HMovePhone;
        public string HOfficePhone;
        public string HFax;
        public string EMail;
        public string HAddress;
        public string HCusName;
        public long HMainEmpID;
        public long HMainDeptID;
        public string HMainBeginDate;
        public string HMainEndDate;
        public string HMainNote;
    }
}
