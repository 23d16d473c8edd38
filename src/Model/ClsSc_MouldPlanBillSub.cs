/*
 * Groups the values of one detail row as public mutable fields with no logic. Unset numbers read
 * 0, strings null, HCloseType false, and each DateTime field DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具加工计划单明细
    /// </summary>
    public class ClsSc_MouldPlanBillSub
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
        public long HPropertyID;
        public long HSecUnitID;
        /// <summary>
        /// HSecUnitRate is a long, so it holds whole numbers only; a rate of 2.5 needs an explicit
        /// cast, which truncates it to 2.
        /// </summary>
        public long HSecUnitRate;
        public long HUnitID;
        public string HBatchNo;
        public long HDesignLife;
        public long HLeaveLife;
        public long HEmpID;
        public string HEmpNumber;
        public long HSourceID;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public long HTimes;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public long HProcID;
    }
}
