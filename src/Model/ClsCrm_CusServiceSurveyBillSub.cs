/*
 * Holds one survey answer row as public fields; HSurveyMark is a long, HUseFlag a bool defaulting
 * to false, and HSurveyDate a DateTime reading as DateTime.MinValue until set.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户满意度调查单明细
    /// </summary>
    public class ClsCrm_CusServiceSurveyBillSub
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
        public long HSurveyEmpID;
        public DateTime HSurveyDate;
        public long HSurveyCusID;
        /// <summary>
        /// HAnswerMan is a free string rather than an ID like HSurveyCusID.
        /// </summary>
        public string HAnswerMan;
        public bool HUseFlag;
        public long HSurveyMark;
        public string HSurveyStatus;
    }
}
