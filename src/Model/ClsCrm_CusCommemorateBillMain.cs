/*
 * Holds one customer anniversary record as public fields; HCommemorateDate is a string rather than
 * a DateTime, and HDateType is a separate string beside it, so no date parsing happens when either
 * is set.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户纪念日主表
    /// </summary>
    public class ClsCrm_CusCommemorateBillMain
    {
        public DateTime HDate;
        public string HContext;
        /// <summary>
        /// HManager is a string here, whereas some other classes hold HManager as a long ID.
        /// </summary>
        public string HManager;
        public long HCusID;
        public long HLinkManID;
        public string HCommemorateType;
        public string HDateType;
        public string HCommemorateDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HInterID;
        public string HBillNo;
        public string HExplanation;
        public string HInnerBillNo;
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
