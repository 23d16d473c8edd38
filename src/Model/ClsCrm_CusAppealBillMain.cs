/*
 * Holds one customer complaint record as public fields without methods; HDate, HAppealTime and
 * HQCResultDate are DateTime and default to DateTime.MinValue, while audit dates such as HMakeDate
 * are strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户投诉记录主表
    /// </summary>
    public class ClsCrm_CusAppealBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public string HConText;
        /// <summary>
        /// HManager is a long ID with HManagerNumber as a separate string beside it, so the two are
        /// set independently and nothing keeps them in step; HCusID and HCusNumber pair the same
        /// way.
        /// </summary>
        public long HManager;
        public string HManagerNumber;
        public string HCusNumber;
        public long HCusID;
        public long HLinkManID;
        public string HAppealType;
        public DateTime HAppealTime;
        public string HLev;
        public string HWorkedResult;
        public double HUseTime;
        public string HWorkedProc;
        public string HCusFeedback;
        public string HBackCheck;
        public DateTime HQCResultDate;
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
    }
}
