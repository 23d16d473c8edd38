/*
 * Header record of public fields without methods. Unlike most headers here, it pairs ids with
 * string number fields (HCusID with HCusNumber, HEmpID with HEmpNumber, HDeptID with HDeptNumber,
 * HReceDept with HReceDeptNumber) and has no HBillStatus or HBillType. The type keeps none of
 * these pairs consistent.
 */
using System;

namespace Model
{
    /// <summary>
    /// 产品需求单主表
    /// </summary>
    public class ClsXs_SeProdPlanBillMain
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
        /// HRequstDate and HConsignDate are DateTime, defaulting to DateTime.MinValue, and no
        /// ordering between them is enforced.
        /// </summary>
        public DateTime HRequstDate;
        public DateTime HConsignDate;
        public string HArtNeed;
        public string HSettingNeed;
        public string HPackNeed;
        /// <summary>
        /// HLogo is a bool and is false on a new instance.
        /// </summary>
        public bool HLogo;
        public string HAddress;
        public string HCarryWay;
        public long HLinkManID;
        public string HLinkPhone;
        public string HInnerBillNo;
        public string HInnerBillNo2;
        public string HExplanation;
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
        /// <summary>
        /// HCheckerID is a long kept alongside the string HChecker, and nothing ties the two
        /// together.
        /// </summary>
        public long HCheckerID;
        /// <summary>
        /// The four manager and note pairs that start here are all strings and stay null until
        /// assigned.
        /// </summary>
        public string HManager;
        public string HManagerNote;
        public string HAccManager;
        public string HAccManagerNote;
        public string HLstManager;
        public string HLstManagerNote;
        public string HProdMan;
        public string HProdManNote;
    }
}
