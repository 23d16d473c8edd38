/*
 * Holds one detail row of quantities, prices and amounts alongside references to other bills. Each
 * reference is kept as an ID pair plus a bill number string, and the class itself derives nothing.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工资结算单（单人）明细
    /// </summary>
    public class ClsPay_SingleBalBillSub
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
        public long HSourceID;
        public long HProcID;
        public long HEmpID;
        public double HTimes;
        public double HQty;
        public double HPrice;
        /// <summary>
        /// HPriceRate, HSubsidyTotal and HDeuctTotal are float while HQty, HPrice and HMoney are
        /// double. Mixing them in one sum widens the float values to double but keeps their float
        /// rounding.
        /// </summary>
        public float HPriceRate;
        public float HSubsidyTotal;
        public float HDeuctTotal;
        public long HSubsidyID;
        public long HDeuctID;
        /// <summary>
        /// HMoney is a stored value and is not computed from HQty and HPrice here.
        /// </summary>
        public double HMoney;
        public long HICMOInterID;
        public string HICMOBillNo;
        /// <summary>
        /// HProcReportInterID, HProcReportEntryID and HProcReportBillNo hold one reference in two
        /// forms, and nothing here keeps them consistent; the same applies to the ICMO and ProcPlan
        /// fields.
        /// </summary>
        public long HProcReportInterID;
        public long HProcReportEntryID;
        public string HProcReportBillNo;
        public long HProcPlanInterID;
        public long HProcPlanEntryID;
        public string HProcPlanBillNo;
        /// <summary>
        /// HPackQty, HPackPrice and HPackMoney, like HSubsidyQty and HSubsidyMoney, are independent
        /// doubles with no arithmetic between them.
        /// </summary>
        public double HPackQty;
        public double HPackPrice;
        public double HPackMoney;
        public long HPackMaterID;
        public double HSubsidyQty;
        public double HSubsidyMoney;
        public double HSqty;
    }
}
