/*
 * Header record of public fields and no methods. Like ClsXs_SeProdPlanBillMain it pairs ids with
 * string number fields, but it lacks HArtNeed, HSettingNeed, HInnerBillNo, HInnerBillNo2,
 * HExplanation, HCheckerID and the manager note pairs. It has no status or check-flow fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 样品需求单主表
    /// </summary>
    public class ClsXs_SeSampleBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HCusID;
        public string HCusNumber;
        public long HEmpID;
        public string HEmpNumber;
        public long HDeptID;
        public string HDeptNumber;
        public long HReceDept;
        public string HReceDeptNumber;
        /// <summary>
        /// Both dates are DateTime, so unset ones read DateTime.MinValue, and no ordering between
        /// them is checked.
        /// </summary>
        public DateTime HRequstDate;
        public DateTime HConsignDate;
        public string HPackNeed;
        /// <summary>
        /// HLogo is a bool and defaults to false.
        /// </summary>
        public bool HLogo;
        public string HAddress;
        public string HCarryWay;
        public long HLinkManID;
        public string HLinkPhone;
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
