/*
 * Holds one detail line of a process dispatch bill as public mutable fields with no behaviour. The
 * class holds no reference to the header type, so only the values callers store tie a line to a
 * header.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序派工单明细
    /// </summary>
    public class ClsSc_ProcessSendWorkSub
    {
        public long HInterID;
        public long HEntryID;
        public long HProcID;
        public string HProcNumber;
        public long HGroupID;
        public string HGroupNumber;
        public long HSourceID;
        public string HSourceNumber;
        public long HWorkerID;
        public string HWorkerNumber;
        public double HQty;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        /// <summary>
        /// HPlanTimes is a float and keeps about seven significant digits, so 16777217 would be
        /// stored as 16777216, unlike the double quantities around it.
        /// </summary>
        public float HPlanTimes;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        public string HICMOBillNo;
        public long HICMOInterID;
        public long HProcPlanInterID;
        public long HProcPlanEntryID;
        public string HProcPlanBillNo;
        public string HCloseMan;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
