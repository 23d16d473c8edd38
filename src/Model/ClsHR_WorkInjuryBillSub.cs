/*
 * Holds one detail row: the source, relation and close fields, then company, book number, injury
 * date, part, type, level, reason, diagnosis, conclusion and training text. Every field after
 * HRemark is a string, so none is parsed or range-checked here.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工作记录明细
    /// </summary>
    public class ClsHR_WorkInjuryBillSub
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
        public string HCompName;
        public string HBookNo;
        /// <summary>
        /// HInjuryDate is a string, not a DateTime, so any date format can be stored.
        /// </summary>
        public string HInjuryDate;
        public string HInjuryPart;
        public string HInjuryType;
        public string HInjuryLev;
        public string HInjuryReason;
        public string HDiagnose;
        public string HConclusion;
        public string HSafeLearn;
    }
}
