/*
 * Holds one detail row as paired out and in fields for plan, center, source and employee IDs,
 * alongside one HQty and the shared source and relation fields. All are public and unchecked, so a
 * default row has zero IDs and null bill numbers on both sides until a caller fills them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 在制品转移单明细
    /// </summary>
    public class ClsSc_ProcProdMoveBillSub
    {
        public long HInterID;
        public long HEntryID;
        public string HOutProcPlanBillNo;
        public long HOutProcPlanInterID;
        public long HOutProcPlanEntryID;
        public string HInProcPlanBillNo;
        public long HInProcPlanInterID;
        public long HInProcPlanEntryID;
        public long HMaterID;
        public long HUnitID;
        public string HBatchNo;
        public long HOutCenterID;
        public long HInCenterID;
        public long HOutSourceID;
        public long HInSourceID;
        public long HOutEmpID;
        public long HInEmpID;
        public double HQty;
        /// <summary>
        /// HMoveType is a free string, and no allowed values are checked here.
        /// </summary>
        public string HMoveType;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        public string HICMOBillNo;
        public long HICMOInterID;
        public string HCloseMan;
        public DateTime HEntryCloseDate;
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
