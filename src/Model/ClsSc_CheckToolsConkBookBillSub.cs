/*
 * Holds one detail row in public fields with no logic. HEntryCloseDate is a non-nullable DateTime,
 * so an unset one reads as DateTime.MinValue rather than null.
 */
using System;

namespace Model
{
    /// <summary>
    /// 检具故障登记单明细
    /// </summary>
    public class ClsSc_CheckToolsConkBookBillSub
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
        public long HConkReasonID;
        public string HConkExplanation;
        public long HManagerID;
    }
}
