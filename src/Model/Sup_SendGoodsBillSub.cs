/*
 * Holds one goods request plan line as public fields: source bill links, material and quantity
 * values, a warehouse, a purchase order link and its own DateTime HDate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 要货计划单明细
    /// </summary>
    public class Sup_SendGoodsBillSub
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
        public long HState;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        /// <summary>
        /// HPassQty, HBadQty and HCheckQty are stored independently, and nothing here keeps them in
        /// step with HQty or with each other.
        /// </summary>
        public double HPassQty;
        public double HBadQty;
        public double HCheckQty;
        public double HPrice;
        public double HMoney;
        public long HWHID;
        public long HPOOrderInterID;
        public long HPOOrderEntryID;
        public string HPOOrderBillNo;
        public DateTime HDate;
    }
}
