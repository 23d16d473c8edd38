/*
 * Holds one detail row as public fields with no behaviour; HStockQty is stored next to HQtyMust
 * and HQty, but nothing here compares them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 服务派工单明细
    /// </summary>
    public class ClsSec_ServiceSendWorkBillSub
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
        public long HWHID;
        public double HQtyMust;
        public double HQty;
        public double HPrice;
        /// <summary>
        /// HMoney is stored, not computed from HQty and HPrice, so callers set all three.
        /// </summary>
        public double HMoney;
        public double HStockQty;
        public string HBatchNo;
    }
}
