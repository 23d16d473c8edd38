/*
 * Holds header values as public fields: a project number and name, a planned amount and date
 * range, three people references kept as ID-and-number pairs, and several free-text fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 立项申请单主表
    /// </summary>
    public class ClsPro_ProjectRequestBillMain
    {
        public DateTime HDate;
        public string HProjectNo;
        public string HProjectName;
        public double HProjectMoney;
        public long HDeptID;
        public string HDeptNumber;
        /// <summary>
        /// HPlanBeginDate and HPlanEndDate default to DateTime.MinValue and are not checked against
        /// each other.
        /// </summary>
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public long HEmpID;
        public string HEmpNumber;
        /// <summary>
        /// HManagerID and HManagerNumber, like the HEmp and HArtManager pairs, are filled
        /// independently, so they can disagree.
        /// </summary>
        public long HManagerID;
        public string HManagerNumber;
        public long HArtManagerID;
        public string HArtManagerNumber;
        public string HExplanation;
        /// <summary>
        /// HAnalyse, HKeyAolve, HPlanResult and HAdvice are plain strings that start null.
        /// </summary>
        public string HAnalyse;
        public string HKeyAolve;
        public string HPlanResult;
        public string HAdvice;
        /// <summary>
        /// HFileQty is a long stored as given, and nothing here counts files to fill it.
        /// </summary>
        public long HFileQty;
        public string HRemark;
        public long HYear;
        public long HPeriod;
        public string HUpDater;
        public string HUpDateDate;
        public long HInterID;
        public string HBillNo;
        public string HInnerBillNo;
        public string HMaker;
        public string HMakeDate;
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
