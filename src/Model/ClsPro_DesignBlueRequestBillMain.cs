/*
 * Holds header values as public fields. Unlike the pay classes it has no bill status, check-flow
 * or close-flag fields, and it keeps several references both as a numeric ID and as a number
 * string.
 */
using System;

namespace Model
{
    /// <summary>
    /// 设计图纸申请单主表
    /// </summary>
    public class ClsPro_DesignBlueRequestBillMain
    {
        public DateTime HDate;
        public long HDeptID;
        /// <summary>
        /// HDeptNumber is stored beside HDeptID and nothing here keeps the two in step; the same
        /// holds for HCusNumber and HEmpNumber.
        /// </summary>
        public string HDeptNumber;
        /// <summary>
        /// HTestDate is a DateTime that defaults to DateTime.MinValue, while audit dates such as
        /// HMakeDate are strings.
        /// </summary>
        public DateTime HTestDate;
        public long HCusID;
        public string HCusNumber;
        public long HLinkManID;
        public string HLinkPhone;
        public string HAddress;
        public long HEmpID;
        public string HEmpNumber;
        public string HDesignNote;
        public string HRemark;
        public long HYear;
        public long HPeriod;
        public string HUpDater;
        public string HUpDateDate;
        public long HInterID;
        public string HBillNo;
        public string HExplanation;
        public string HInnerBillNo;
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
