/*
 * Holds the header of an other payables bill as public fields, business values first and workflow
 * stamps after. Nothing here validates or computes any value.
 */
using System;

namespace Model
{
    /// <summary>
    /// 其他应付单主表
    /// </summary>
    public class ClsYF_PayMentOtherBillMain
    {
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        /// <summary>
        /// HAccDate is a DateTime here, so it holds DateTime.MinValue when unset, whereas the audit
        /// stamps below are strings that start as null.
        /// </summary>
        public DateTime HAccDate;
        public long HSupID;
        public long HCurID;
        public float HExRate;
        public long HDeptID;
        public long HEmpID;
        /// <summary>
        /// HSumMoney is stored as given; nothing here sums detail rows into it.
        /// </summary>
        public double HSumMoney;
        public string HExplanation;
        public string HInnerBillNo;
        public long HInterID;
        public string HBillType;
        public string HBillSubType;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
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
    }
}
