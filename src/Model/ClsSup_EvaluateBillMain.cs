/*
 * Holds a bill header as public mutable fields with no logic; the mark fields mix long and float
 * types, and nothing here computes one from another.
 */
using System;

namespace Model
{
    /// <summary>
    /// 供应商评估表主表
    /// </summary>
    public class ClsSup_EvaluateBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
        public long HSupID;
        public long HSchemeID;
        public string HSchemeType;
        public long HSchemeMark;
        public long HCheckMark;
        /// <summary>
        /// HEvaluateMark is a float while HSchemeMark and HCheckMark are long, so a long assigns to
        /// it implicitly but a double result needs an explicit cast.
        /// </summary>
        public float HEvaluateMark;
        /// <summary>
        /// HEvaluateResult is a string; nothing here derives it from HEvaluateMark.
        /// </summary>
        public string HEvaluateResult;
        public string HAdvice;
        public long HEmpID;
        public long HDeptID;
        public string HExplanation;
    }
}
