/*
 * Stores a sales-opportunity header as public fields with no logic or checks.
 */
using System;

namespace Model
{
    /// <summary>
    /// 销售机会主表
    /// </summary>
    public class ClsCrm_SellChanceBillMain
    {
        public long HInterID;
        public string HMaker;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HChanceName;
        public string HManager;
        public long HCusID;
        public long HLinkManID;
        /// <summary>
        /// HSumMoney is stored as given; no detail rows are summed here to produce it.
        /// </summary>
        public double HSumMoney;
        public string HEndDate;
        public string HChanceType;
        public string HOldOperation;
        public string HNewOperation;
        public string HNext;
        public string HChanceStatus;
        public string HCusFrom;
        public string HSellStatus;
        /// <summary>
        /// HFeasibility is an unchecked double, so no range is enforced on it.
        /// </summary>
        public double HFeasibility;
        public string HCusName;
        public string HExplanation;
        public string HInnerBillNo;
        public string HRemark;
        /// <summary>
        /// Source IDs are strings in this class, unlike the long source IDs in the change and
        /// detail classes, so copying between them needs a conversion.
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
