/*
 * Holds header values as public fields, with planned dates and amount next to actual dates and
 * amount. The class stores both sets and computes nothing between them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 项目验收单主表
    /// </summary>
    public class ClsPro_ProjectCheckBillMain
    {
        public DateTime HDate;
        public string HProjectNo;
        public string HProjectName;
        public long HDeptID;
        public string HDeptNumber;
        /// <summary>
        /// Manager references come in ID and number pairs, HManagerID with HManagerNumber and
        /// HArtManagerID with HArtManagerNumber, and neither pair is synchronised here.
        /// </summary>
        public long HManagerID;
        public string HManagerNumber;
        public long HArtManagerID;
        public string HArtManagerNumber;
        /// <summary>
        /// Both the planned and the actual date ranges default to DateTime.MinValue, and no check
        /// keeps an end after its beginning.
        /// </summary>
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public double HProjectMoney;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        /// <summary>
        /// HRelMoney is a separate double from HProjectMoney, and any difference between them is
        /// left to the caller.
        /// </summary>
        public double HRelMoney;
        public string HResult;
        public string HRemark;
        public long HYear;
        public long HPeriod;
        public string HUpDater;
        public string HUpDateDate;
        public long HInterID;
        public string HBillNo;
        public string HExplanation;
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
