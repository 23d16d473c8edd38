/*
 * Holds one contact person record as public fields; apart from HCusID, HYear, HPeriod and
 * HInterID, which are longs, every value is a string or, for HDate, a DateTime.
 */
using System;

namespace Model
{
    public class ClsCrm_LinkManBillMain
    {
        public DateTime HDate;
        public string HName;
        public string HCallName;
        public string HEngName;
        public string HPost;
        public long HCusID;
        public string HLinkPhone;
        public string HMovePhone;
        public string HEmail;
        public string HFax;
        public string HCusFrom;
        public string HFstLinkMan;
        public string HHomePhone;
        /// <summary>
        /// HManager and HDept are strings here rather than long IDs, so they hold whatever text the
        /// caller assigns.
        /// </summary>
        public string HManager;
        public string HDept;
        public string HQQ;
        public string HLead;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HInterID;
        public string HMaker;
        public string HBillNo;
        public string HExplanation;
        public string HInnerBillNo;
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
