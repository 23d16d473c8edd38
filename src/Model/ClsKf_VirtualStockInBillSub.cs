/*
 * Holds one detail row as public fields; HQtyMust, HQty and HRelationQty are independent doubles,
 * and nothing checks one against another.
 */
using System;

namespace Model
{
    /// <summary>
    /// 虚仓入库单明细
    /// </summary>
    public class ClsKf_VirtualStockInBillSub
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
        public double HQtyMust;
        public double HQty;
        public long HWHID;
        public long HSCWHID;
        public long HSPID;
        public long HSCSPID;
        public long HSPGroupID;
        public string HBatchNo;
        /// <summary>
        /// A DateTime struct at row level, so an unassigned row holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime HDate;
    }
}
