/*
 * Holds one detail row matching ClsSc_MouldEntrustOutBillSub but without the warehouse, position
 * and position group ids, all as public fields with no methods.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具外加工计划单明细
    /// </summary>
    public class ClsSc_MouldEntrustOutPlanBillSub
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
        public float HSecUnitRate;
        public long HUnitID;
        public string HBatchNo;
        public double HQtyMust;
        public double HQty;
        public double HPrice;
        public double HEntrustPrice;
        public double HEntrustMoney;
        public double HMoney;
        /// <summary>
        /// HDesignLife and HLeaveLife are longs here, whereas ClsSc_MouldLifeChangeBillSub holds
        /// them as floats, so 1500.5 fits there but here needs a cast that truncates it to 1500.
        /// </summary>
        public long HDesignLife;
        public long HLeaveLife;
        public long HProcID;
    }
}
