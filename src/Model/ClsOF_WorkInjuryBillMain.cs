/*
 * Holds a record header with an employee ID, sex, ID card, nation, insurance status, work type,
 * book number and injury date. It also holds injury type, level, reason, diagnosis and conclusion,
 * then year, period, bill number and audit fields. It has no logic.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工伤记录单主表
    /// </summary>
    public class ClsOF_WorkInjuryBillMain
    {
        public DateTime HDate;
        public long HEmpID;
        public string HSex;
        public string HIDCard;
        public string HNation;
        public string HInsuranceStatus;
        public long HWorkTypeID;
        public string HBookNo;
        public DateTime HInjuryDate;
        public string HInjuryType;
        public string HInjuryLev;
        public string HInjuryReason;
        public string HDiagnose;
        public string HConclusion;
        /// <summary>
        /// This header has no HBillType, HBillStatus, HCloseType or check-flow IDs, unlike most
        /// headers here. Code that reads those fields cannot take this class.
        /// </summary>
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HInterID;
        public string HBillNo;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
