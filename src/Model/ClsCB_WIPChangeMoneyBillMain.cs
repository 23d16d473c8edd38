/*
 * Holds the header of one CB_WIPChangeMoneyBill as plain public fields, keyed by HInterID and tied
 * to HDeptID and HCostCenterID. Unlike most bill headers, it has no status or check-flow fields,
 * and its audit dates are strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// CB_WIPChangeMoneyBill主表
    /// </summary>
    public class ClsCB_WIPChangeMoneyBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HDeptID;
        public long HCostCenterID;
        public string HExplanation;
        public string HInnerBillNo;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
