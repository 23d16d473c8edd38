/*
 * Holds one market survey answer row as public fields; it has the same survey fields as the
 * satisfaction survey detail row in a different order, which does not affect field access.
 */
using System;

namespace Model
{
    /// <summary>
    /// 市场调查单明细
    /// </summary>
    public class ClsCrm_MarketSurveyBillSub
    {
        public long HInterID;
        public long HEntryID;
        public string HSourceBillType;
        public long HSourceInterID;
        public string HSourceBillNo;
        public long HSourceEntryID;
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HSurveyEmpID;
        public long HSurveyCusID;
        /// <summary>
        /// HSurveyDate is a DateTime and reads as DateTime.MinValue until set.
        /// </summary>
        public DateTime HSurveyDate;
        public string HAnswerMan;
        public string HSurveyStatus;
        public long HSurveyMark;
        public bool HUseFlag;
    }
}
