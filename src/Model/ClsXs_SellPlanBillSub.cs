/*
 * Holds one sales plan line as bare public fields with no logic, so callers set and read every
 * value directly.
 */
using System;

namespace Model
{
    /// <summary>
    /// 销售计划明细
    /// </summary>
    public class ClsXs_SellPlanBillSub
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
        public long HUnitID;
        /// <summary>
        /// HQty, HPrice and HMoney are independent doubles, and nothing here keeps HMoney equal to
        /// HQty times HPrice.
        /// </summary>
        public double HQty;
        public double HPrice;
        public double HMoney;
    }
}
