/*
 * Holds one detail row in public fields only; it adds HTaxPrice, HTaxMoney and HOrderPrice to the
 * usual price fields, and nothing here computes any of them from the others.
 */
using System;

namespace Model
{
    /// <summary>
    /// 采购入库单明细
    /// </summary>
    public class ClsKf_POStockInBillSub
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
        /// A float beside double quantities, so 0.1f widens to about 0.100000001490116 in a product
        /// with HQty.
        /// </summary>
        public float HSecUnitRate;
        public long HUnitID;
        public double HQtyMust;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public double HTaxPrice;
        /// <summary>
        /// Stored as given; with doubles, 3 × 0.1 yields 0.30000000000000004, so totals need a
        /// tolerance when compared.
        /// </summary>
        public double HTaxMoney;
        public double HOrderPrice;
        public long HWHID;
        public long HSCWHID;
        public long HSPID;
        public long HSCSPID;
        public long HSPGroupID;
        public string HBatchNo;
        public long HPOOrderInterID;
        public long HPOOrderEntryID;
        public string HPOOrderBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
    }
}
