/*
 * Holds one detail row of quantities, prices and money with references to other bills. Compared
 * with ClsPay_SingleBalBillSub it adds report and stock quantities and HEmpRate, and it has no
 * subsidy, deduction or pack fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工资汇总结算表明细
    /// </summary>
    public class ClsPay_SumBalBillSub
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
        public long HMaterID;
        public long HProcID;
        public long HEmpID;
        public double HTimes;
        public double HQty;
        public double HPrice;
        public double HMoney;
        /// <summary>
        /// HReportQty, HSumReportQty and HSumStockQty are independent doubles, and no sum is
        /// computed here.
        /// </summary>
        public double HReportQty;
        public double HSumReportQty;
        public double HSumStockQty;
        /// <summary>
        /// HEmpRate is float while the quantities and money are double. In a product such as HMoney
        /// * HEmpRate the float is widened with its rounding, so 0.1f becomes about 0.100000001.
        /// </summary>
        public float HEmpRate;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HProcReportInterID;
        public long HProcReportEntryID;
        public string HProcReportBillNo;
        public long HProcPlanInterID;
        public long HProcPlanEntryID;
        public string HProcPlanBillNo;
    }
}
