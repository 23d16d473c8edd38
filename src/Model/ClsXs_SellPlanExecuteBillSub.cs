/*
 * Holds one line of a sales plan execution record as public fields with no behaviour.
 */
using System;

namespace Model
{
    /// <summary>
    /// 销售计划执行明细
    /// </summary>
    public class ClsXs_SellPlanExecuteBillSub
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
        /// HPlanQty is a separate value beside HQty. Nothing here relates the two or keeps HMoney
        /// in step with HQty times HPrice.
        /// </summary>
        public double HPlanQty;
        public double HQty;
        public double HPrice;
        public double HMoney;
    }
}
