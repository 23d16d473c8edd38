/*
 * Holds one per-employee row with the common source and close fields. It adds employee and
 * HCTPrjID IDs, a rate, base, over and leave times and days, and money. It also has other subsidy
 * and deduction, HYf and two flags, with no logic.
 */
using System;

namespace Model
{
    public class ClsPay_GroupBalBillEmp
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HEmpID;
        public long HCTPrjID;
        public double HEmpRate;
        public double HBaseTimes;
        public double HOverTimes;
        public double HLeaveTimes;
        public double HBaseDays;
        public double HOverDays;
        public double HLeaveDays;
        public double HMoney;
        public double HOtherSubsidy;
        public double HOtherDeduct;
        public double HYf;
        /// <summary>
        /// HIsPay and HAvgFlag are both false on a new instance.
        /// </summary>
        public bool HIsPay;
        public bool HAvgFlag;
    }
}
