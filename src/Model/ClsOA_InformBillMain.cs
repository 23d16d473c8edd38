/*
 * Holds one bill header as plain public fields with no logic. The fields cover year and period,
 * type and number, status and check-flow IDs, string-typed stamps for who acted and when, and the
 * sender, department, receiver and text content.
 */
using System;

namespace Model
{
    /// <summary>
    /// 通知文件主表
    /// </summary>
    public class ClsOA_InformBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        /// <summary>
        /// HBackDate through HDeleteDate are strings, not DateTime, so their format is whatever the
        /// caller stores; only HDate is typed as a date.
        /// </summary>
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
        /// <summary>
        /// HSendMan is a long, but HReceiveMan below is a string, so the two are not
        /// interchangeable without conversion.
        /// </summary>
        public long HSendMan;
        public long HDeptID;
        public string HContext;
        public string HReceiveMan;
        public string HLevel;
        public string HDescription;
    }
}
