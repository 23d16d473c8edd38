/*
 * Carries a bill header as public fields: the period, type, number, status, check-flow and action
 * name/date fields seen in the other headers here, followed by type, department, employee, post,
 * two DateTime dates and several free-text fields. No field is derived from another and nothing is
 * validated.
 */
using System;

namespace Model
{
    /// <summary>
    /// 离职申请主表
    /// </summary>
    public class ClsHR_EmpDimissionBillMain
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
        public string HDimissionType;
        public long HDeptID;
        public long HEmpID;
        /// <summary>
        /// HInComDate and HDimissionDate are DateTime, so an unset one reads as DateTime.MinValue
        /// rather than null; nothing here checks their order.
        /// </summary>
        public DateTime HInComDate;
        public long HPostID;
        public string HBlighty;
        public DateTime HDimissionDate;
        public string HExplanation;
        /// <summary>
        /// The three advice fields are free text with no length or content checks here.
        /// </summary>
        public string HDeptAdvice;
        public string HAssManagerAdvice;
        public string HGManagerAdvice;
        public string HInnerBillNo;
    }
}
