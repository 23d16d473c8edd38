/*
 * Holds a process move bill as one flat object. Unlike ClsSc_ProcProdMoveBillMain and its detail
 * class, it keeps the out and in plan, center, source and employee fields and HQty on the header
 * itself, while ClsSc_ProcessMoveBillSub declares no fields. All fields are public and unchecked,
 * and nothing here requires the out and in sides to differ or HQty to be positive.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序移转单主表
    /// </summary>
    public class ClsSc_ProcessMoveBillMain
    {
        public long HYear;
        public long HPeriod;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HMaterID;
        public long HUnitID;
        public string HBatchNo;
        public string HOutProcPlanBillNo;
        public long HOutProcPlanInterID;
        public long HOutProcPlanEntryID;
        public string HInProcPlanBillNo;
        public long HInProcPlanInterID;
        public long HInProcPlanEntryID;
        public long HOutCenterID;
        public long HInCenterID;
        public long HOutSourceID;
        public long HInSourceID;
        /// <summary>
        /// HQty is a double, so fractional quantities are kept exactly as assigned, within double
        /// precision.
        /// </summary>
        public double HQty;
        public long HOutEmpID;
        public long HInEmpID;
        public string HSeOrderBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HRemark;
        public string HBillSubType;
        public string HBillType;
        public string HBacker;
        public string HBackDate;
        public string HChecker;
        public string HCheckDate;
        public string HMaker;
        public string HMakeDate;
        public string HUpDater;
        public string HUpDateDate;
        public string HCloseMan;
        public string HCloseDate;
        public bool HCloseType;
        public string HDeleteMan;
        public string HDeleteDate;
    }
}
