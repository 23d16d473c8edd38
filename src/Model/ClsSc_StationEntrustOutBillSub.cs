/*
 * Holds one detail line of an outsourced process station bill as public mutable fields only. It
 * records per-line quantities, weight, price, money, deductions and pay. It also holds links to
 * several other documents, each as an inter id, entry id and bill number triple, and nothing here
 * checks that the three agree.
 */
using System;

namespace Model
{
    /// <summary>
    /// 委外工序接收明细
    /// </summary>
    public class ClsSc_StationEntrustOutBillSub
    {
        public long HInterID;
        public long HEntryID;
        public string HBillNo_bak;
        public string HCloseMan;
        public DateTime HEntryCloseDate;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public long HProcID;
        public long HProcNo;
        public long HMaterID;
        public long HEmpID;
        public long HSourceID;
        public string HSourceName;
        /// <summary>
        /// HRelBeginDate and HRelEndDate are independent DateTime values with no check that the end
        /// follows the begin, and HTimes is stored rather than computed from them.
        /// </summary>
        public DateTime HRelBeginDate;
        public DateTime HRelEndDate;
        public double HTimes;
        public double HQty;
        public double HPieceQty;
        public double HCheckQty;
        public double HBadCount;
        public double HWasterQty;
        public double HWasterQty2;
        public double HWeight;
        public double HPrice;
        public double HMoney;
        /// <summary>
        /// HRelPay is not derived from HMoney and HOtherDeduct in this class; whatever relation
        /// they have is set by callers.
        /// </summary>
        public double HOtherDeduct;
        public double HRelPay;
        public string HOtherItem1;
        public string HOtherItem2;
        public long HCheckEmpID;
        public long HProcPlanInterID;
        public long HProcPlanEntryID;
        public string HProcPlanBillNo;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HWWOrderInterID;
        public long HWWOrderEntryID;
        public string HWWOrderBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        public long HProcExchInterID;
        public long HProcExchEntryID;
        public string HProcExchBillNo;
    }
}
