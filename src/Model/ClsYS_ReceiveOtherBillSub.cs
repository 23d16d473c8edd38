/*
 * Holds one other receivables detail row as public fields: source bill links, related quantity and
 * money, and close state, with no material or price fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 其他应收单明细
    /// </summary>
    public class ClsYS_ReceiveOtherBillSub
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
    }
}
