/*
 * Holds one detail row of a rework process plan as public fields. HPlanWorkTimes is double here
 * but float in ClsSc_ProcessPlanSub and ClsSc_ProcessExchangeBackBillSub. Copying it into either
 * therefore needs an explicit (float) cast, which keeps about seven significant digits.
 */
using System;

namespace Model
{
    /// <summary>
    /// 返工工序明细
    /// </summary>
    public class ClsSc_ProcessBackPlanSub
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
        public string HBillNo;
        public long HMaterID;
        /// <summary>
        /// HProcNo is an unconstrained long, and the class does not check that numbers are unique
        /// or in sequence across rows.
        /// </summary>
        public long HProcNo;
        public long HProcID;
        public string HProcNumber;
        public string HWorkRemark;
        public long HCenterID;
        public long HDeptID;
        public string HDeptNumber;
        public long HGroupID;
        public string HGroupNumber;
        public long HWorkerID;
        public string HWorkerNumber;
        public long HSourceID;
        public double HQty;
        public string HTimeUnit;
        public double HPlanWorkTimes;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
    }
}
