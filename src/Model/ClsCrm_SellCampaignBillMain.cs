/*
 * Carries a campaign header as public fields only. Callers read and write the fields directly, and
 * no member validates a field or derives one from another.
 */
using System;

namespace Model
{
    /// <summary>
    /// 营销活动主表
    /// </summary>
    public class ClsCrm_SellCampaignBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        /// <summary>
        /// HDate is a DateTime, but the audit dates below are strings, so their format is whatever
        /// the filling code writes.
        /// </summary>
        public DateTime HDate;
        public string HBillNo;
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
        /// <summary>
        /// Defaults to false when unset.
        /// </summary>
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
        public string HName;
        public long HEmpID;
        public long HSellTypeID;
        public long HSellToolID;
        public long HDeptID;
        /// <summary>
        /// Plan and actual begin and end values are strings. Nothing here checks that a begin
        /// precedes its end or that HDays matches the span.
        /// </summary>
        public string HPlanBegin;
        public string HPlanEnd;
        public string HRelBegin;
        public string HRelEnd;
        public long HDays;
        public string HCampaignStatus;
        public string HContext;
        public string HTarget;
        public string HNote;
    }
}
