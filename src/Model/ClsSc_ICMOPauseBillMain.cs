/*
 * Header record of public fields only. HBeginDate and HEndDate are non-nullable DateTime values,
 * so an unset end stays DateTime.MinValue rather than null, and nothing here checks that the end
 * follows the begin. The text field HPauseReason sits beside the numeric HReasonID with no link
 * kept between them. Audit stamps such as HMakeDate are plain strings in whatever format the
 * writer supplies.
 */
using System;

namespace Model
{
    /// <summary>
    /// 任务挂起记录表主表
    /// </summary>
    public class ClsSc_ICMOPauseBillMain
    {
        public long HICMOInterID;
        public string HICMOBillNo;
        public string HRemark;
        public string HSplitNO;
        public long HSourceID;
        public long HWorkerID;
        public string HWorkerNumber;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public string HPauseReason;
        public long HReasonID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public long HRelationInterID;
        public long HRelationEntryID;
        public string HRelationBillNo;
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HBacker;
        public string HBackDate;
        public string HChecker;
        public string HCheckDate;
        public string HCloseDate;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
