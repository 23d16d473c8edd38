/*
 * Holds one detail row with material, unit, HQty and HQtyMust as public fields with no methods,
 * matching ClsSc_MouldMaintainPlanBillSub field for field.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具保养规程明细
    /// </summary>
    public class ClsSc_MouldMaintainRuleBillSub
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
        /// <summary>
        /// Material and unit ids are longs that stay 0 when unset.
        /// </summary>
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public double HQtyMust;
    }
}
