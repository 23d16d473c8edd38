/*
 * Holds one header of a work-stop bill as public mutable fields. HBeginTime and HEndTime are
 * independent DateTime values with no order check, so HEndTime minus HBeginTime is negative when
 * the end is earlier; a begin of 10:00 and an end of 09:00 give minus one hour.
 */
using System;

namespace Model
{
    /// <summary>
    /// 停工单主表
    /// </summary>
    public class ClsSc_WorkStopBillMain
    {
        public string HBillNo;
        public long HDeptID;
        public long HGroupID;
        public long HSourceID;
        public DateTime HBeginTime;
        public DateTime HEndTime;
        public string HStopReason;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public string HUpDater;
        public string HUpDateDate;
        public long HInterID;
        public string HMaker;
        public string HMakeDate;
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
