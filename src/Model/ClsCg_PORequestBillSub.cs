/*
 * Holds one purchase-request detail row, with a material, unit, quantity, price, money and a
 * DateTime HDate. It links to a sales-side bill through the HSeOrder triple as well as the generic
 * source fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 采购申请单明细
    /// </summary>
    public class ClsCg_PORequestBillSub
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
        public DateTime HDate;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        public double HPrice;
        public double HMoney;
        /// <summary>
        /// A per-row use text, separate from the header's HUse.
        /// </summary>
        public string HUseSub;
    }
}
