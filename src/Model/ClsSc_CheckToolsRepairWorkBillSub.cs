/*
 * Holds one detail row in public fields with no logic. HMoney is float here but double on the
 * Mould detail class, so copying from that class needs an explicit cast and keeps only about seven
 * significant digits.
 */
using System;

namespace Model
{
    /// <summary>
    /// 检具维修工单明细
    /// </summary>
    public class ClsSc_CheckToolsRepairWorkBillSub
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
        public long HRepairID;
        public string HRepairExplanation;
        public long HManagerID;
        public float HMoney;
    }
}
