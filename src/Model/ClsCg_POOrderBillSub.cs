/*
 * Holds one purchase-order detail row with price, tax, discount and total figures, plus running
 * HInStockQty and HInvoiceQty. None of these values is updated or derived inside this class.
 */
using System;

namespace Model
{
    /// <summary>
    /// 采购订单明细
    /// </summary>
    public class ClsCg_POOrderBillSub
    {
        public long HInterID;
        public long HEntryID;
        /// <summary>
        /// HSourceInterID and HSourceEntryID are strings here, unlike the long ids in the other
        /// detail classes, so copying them to or from a long field needs a conversion.
        /// </summary>
        public string HSourceInterID;
        public string HSourceEntryID;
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
        public double HTaxPrice;
        public float HTaxRate;
        public double HTaxMoney;
        public double HlineTotal;
        public double HlineTotalBB;
        public DateTime HDate;
        /// <summary>
        /// HSourceQty is also a string, while every other quantity in this class is a double.
        /// </summary>
        public string HSourceQty;
        public double HDiscountRate;
        public double HRelTaxPrice;
        public double HInStockQty;
        public double HInvoiceQty;
        public string HSeOrderBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
    }
}
