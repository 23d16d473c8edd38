/*
 * Holds one contact note record as public fields; HLinkTime and HNextLinkDate are strings, so only
 * HDate is a DateTime and nothing here parses the others.
 */
using System;

namespace Model
{
    /// <summary>
    /// 联系记录主表
    /// </summary>
    public class ClsCrm_LinkNoteBillMain
    {
        public DateTime HDate;
        public string HConText;
        public string HManager;
        public long HCusID;
        public long HLinkManID;
        public string HLinkType;
        public string HLinkTime;
        public string HSellStatus;
        public string HCusStatus;
        public string HNextLinkDate;
        public string HDescription;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HInterID;
        public string HMaker;
        public string HBillNo;
        public string HExplanation;
        public string HInnerBillNo;
        /// <summary>
        /// HSourceInterID and HSourceEntryID are longs on this main class, without the source bill
        /// number or type fields that the detail classes carry.
        /// </summary>
        public long HSourceInterID;
        public long HSourceEntryID;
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
    }
}
