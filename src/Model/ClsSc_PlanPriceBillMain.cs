/*
 * Groups the values of one price record as public mutable fields with no logic or computed totals.
 * Unset numbers read 0, strings null and HDate DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 计划单价单主表
    /// </summary>
    public class ClsSc_PlanPriceBillMain
    {
        public string HUser;
        public string HPicNo;
        public long HProductID;
        public long HMaterID;
        public long HMaterID_PO;
        /// <summary>
        /// HQty_M, HQty_J and the double cost fields from HLvyz to HQit are independent; HPrice is
        /// not computed from them here, so any sum is left to the caller.
        /// </summary>
        public double HQty_M;
        public double HQty_J;
        public string HPicNo_PO;
        public double HPrice_PO;
        public string HGongyi;
        public double HPrice;
        public double HLvyz;
        public double HXinyz;
        public double HZhus;
        public double HChongc;
        public double HJijg;
        public double HLag;
        public double HYangh;
        public double HPenq;
        public double HPens;
        public double HQit;
        public DateTime HDate;
        /// <summary>
        /// These date fields are strings while HDate is a DateTime, so any text, null or empty, is
        /// kept as is.
        /// </summary>
        public string HRemark;
        public string HUpDater;
        public string HUpDateDate;
        public long HInterID;
        public string HBillNo;
        public long HYear;
        public long HPeriod;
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
