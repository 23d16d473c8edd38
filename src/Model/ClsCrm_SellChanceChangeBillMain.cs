/*
 * Stores a change-bill header as public fields only. It keeps HCusID alongside the customer's
 * number and name, and nothing here keeps the three consistent.
 */
using System;

namespace Model
{
    /// <summary>
    /// 销售机会变更主表
    /// </summary>
    public class ClsCrm_SellChanceChangeBillMain
    {
        public DateTime HDate;
        public string HChanceName;
        public long HCusID;
        public string HSellStatus;
        public string HChangeNote;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public string HCusName;
        public string HCusNumber;
        public long HInterID;
        public string HMaker;
        public string HBillNo;
        public string HInnerBillNo;
        /// <summary>
        /// Source IDs are long here and default to 0 when unset.
        /// </summary>
        public long HSourceInterID;
        public long HSourceEntryID;
        /// <summary>
        /// Audit dates are plain strings, unlike the DateTime HDate.
        /// </summary>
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
