/*
 * Holds one detail line of a work-in-process adjustment as public mutable fields. HMustQty and
 * HQty are separate doubles, and no difference between them is computed in this class.
 */
using System;

namespace Model
{
    /// <summary>
    /// 在制品调整单明细
    /// </summary>
    public class ClsSc_WIPStockChangeBillSub
    {
        public long HInterID;
        public string HBillNo_bak;
        public long HEntryID;
        public string HCloseMan;
        public DateTime HEntryCloseDate;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public long HProcExchEntryID;
        public long HProcID;
        public double HMustQty;
        public double HQty;
    }
}
