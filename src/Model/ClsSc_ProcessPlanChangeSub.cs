/*
 * Holds one detail row of a process plan change as public fields. It has every field of
 * ClsSc_ProcessPlanSub except HBatchNo and the eight timing floats, with matching types, and adds
 * HMaterID, HMaterNumber, HUnitID, HUnitNumber and HPlanQty.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序计划变更单明细
    /// </summary>
    public class ClsSc_ProcessPlanChangeSub
    {
        public long HInterID;
        public long HEntryID;
        public string HBillNo;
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
        public float HPlanWorkTimes;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        /// <summary>
        /// HQty, HWorkingQty, HRelationQty and HPlanQty are independent doubles, and the class
        /// keeps none of them within another.
        /// </summary>
        public double HWorkingQty;
        public string HCloseMan;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public double HRelationQty;
        public double HRelationMoney;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public double HPlanQty;
    }
}
