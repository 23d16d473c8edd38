/*
 * Holds one expense detail row, keyed by HInterID and HEntryID. It carries source-bill link
 * fields, relation quantity and money, and the cost item, department, quantity, price and money
 * for the line.
 */
using System;

namespace Model
{
    /// <summary>
    /// 费用单明细
    /// </summary>
    public class ClsCB_ItemMoneyBillSub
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
        public long HCostItemID;
        public long HDeptID;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public DateTime HDate;
    }
}
