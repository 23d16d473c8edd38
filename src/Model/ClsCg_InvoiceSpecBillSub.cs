/*
 * Holds one purchase special-invoice detail row, with the same fields as ClsCg_InvoiceBillSub. It
 * links back through the HPOOrder and HSeOrder id, entry and bill-number triples.
 */
using System;

namespace Model
{
    /// <summary>
    /// 采购专用发票明细
    /// </summary>
    public class ClsCg_InvoiceSpecBillSub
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
        public double HQty;
        public double HPrice;
        public double HMoney;
        /// <summary>
        /// A float beside double money fields, so products such as rate times money are computed in
        /// double.
        /// </summary>
        public float HTaxRate;
        public double HTaxMoney;
        public double HlineTotal;
        public double HTaxPrice;
        public double HDiscountRate;
        public double HRelTaxPrice;
        /// <summary>
        /// Stored independently of HlineTotal and HMoney; this class applies no exchange-rate
        /// conversion between them.
        /// </summary>
        public double HlineTotalBB;
        public double HMoneyBB;
        public double HPOOrderTaxPrice;
        public long HPOOrderInterID;
        public long HPOOrderEntryID;
        public string HPOOrderBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
    }
}
