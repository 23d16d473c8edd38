/*
 * Holds one detail row as public fields with no logic; HSupTargetID, HEvaluateTarget, HRate and
 * HMark have the same names and types as in ClsSup_EvaluateBillSub.
 */
using System;

namespace Model
{
    /// <summary>
    /// 供应商评估方案明细
    /// </summary>
    public class ClsSup_EvaluateSchemeBillSub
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
        public long HSupTargetID;
        public string HEvaluateTarget;
        /// <summary>
        /// Both are floats, so they start at 0 and hold about seven significant digits.
        /// </summary>
        public float HRate;
        public float HMark;
    }
}
