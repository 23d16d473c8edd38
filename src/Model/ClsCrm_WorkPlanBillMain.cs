/*
 * Holds a work-plan header as public fields with no logic. Its field set matches the work-log
 * header, except that plan begin and end dates and HLev replace the log's fare, times, problem,
 * resolvent and note fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工作计划主表
    /// </summary>
    public class ClsCrm_WorkPlanBillMain
    {
        public DateTime HDate;
        public string HConText;
        public long HCusID;
        public string HCusNumber;
        public long HLinkManID;
        /// <summary>
        /// Begin and end dates are strings, and nothing checks their order.
        /// </summary>
        public string HBeginDate;
        public string HEndDate;
        public string HLev;
        public string HWorkType;
        public string HWorkStatus;
        public string HAddr;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HInterID;
        public string HMaker;
        public string HBillNo;
        public string HExplanation;
        public string HInnerBillNo;
        /// <summary>
        /// Source IDs are strings here.
        /// </summary>
        public string HSourceInterID;
        public string HSourceEntryID;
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
