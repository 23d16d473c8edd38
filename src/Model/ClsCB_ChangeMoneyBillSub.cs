/*
 * Holds one detail row of the cost-adjustment bill as public fields only. Nothing here computes
 * HMoney from HQty and HPrice, so each value is stored exactly as it was set.
 */
using System;

namespace Model
{
    /// <summary>
    /// 成本调整单明细
    /// </summary>
    public class ClsCB_ChangeMoneyBillSub
    {
        public long HEntryID;
        public string HCloseMan;
        /// <summary>
        /// A DateTime field, so it reads as DateTime.MinValue until a close date is assigned.
        /// </summary>
        public DateTime HEntryCloseDate;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public double HRelationQty;
        public double HRelationMoney;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public double HQtyMust;
        public double HPrice;
        public double HMoney;
        public long HWHID;
        public long HSCWHID;
        public long HSPID;
        public long HSCSPID;
        public string HBatchNo;
        public long HInterID;
        public string HBillNo_bak;
    }
}
