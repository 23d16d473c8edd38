/*
 * Holds one detail line of a work-in-process count as public mutable fields. HQty and HRelQty are
 * separate doubles, and no difference between them is computed in this class.
 */
using System;

namespace Model
{
    /// <summary>
    /// 在制品盘点单明细
    /// </summary>
    public class ClsSc_WIPStockCheckBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HProcID;
        public long HSourceID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HQty;
        public double HRelationQty;
        public double HRelationMoney;
        public double HRelQty;
        public string HCloseMan;
        public DateTime HEntryCloseDate;
        public bool HCloseType;
        public string HRemark;
        public long HProcExchEntryID;
    }
}
