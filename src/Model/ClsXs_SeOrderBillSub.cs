/*
 * Line record of public fields and no logic. HOutStockQty and HInvoiceQty are held next to HQty
 * without any check that they stay at or below it.
 */
using System;

namespace Model
{
    /// <summary>
    /// 销售订单明细
    /// </summary>
    public class ClsXs_SeOrderBillSub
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
        /// HTaxRate is float, and the tax, total and price fields around it are double and are not
        /// derived from it by this type.
        /// </summary>
        public float HTaxRate;
        public double HTaxMoney;
        public double HlineTotal;
        public double HlineTotalBB;
        /// <summary>
        /// The line-level HDate is a DateTime, so an unset one reads DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime HDate;
        public double HTaxPrice;
        public double HDiscountRate;
        public double HRelTaxPrice;
        public double HOutStockQty;
        public double HInvoiceQty;
    }
}
