/*
 * Holds one header of a work-in-process adjustment bill as public mutable fields with no
 * behaviour. Only HDate is a DateTime, while the audit stamps are strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// 在制品调整单主表
    /// </summary>
    public class ClsSc_WIPStockChangeBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public int HBillStatus;
        public string HBillType;
        public string HBillSubType;
        public string HMaker;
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
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HProcPlanInterID;
        public long HProcPlanEntryID;
        public string HProcPlanBillNo;
        /// <summary>
        /// The header keeps HProcExchInterID and HProcExchBillNo but no HProcExchEntryID; that
        /// field is declared on the detail class instead.
        /// </summary>
        public long HProcExchInterID;
        public string HProcExchBillNo;
        public long HMaterID;
        /// <summary>
        /// HICMOQty and HPlanQty are separate doubles, and neither is derived here.
        /// </summary>
        public double HICMOQty;
        public double HPlanQty;
    }
}
