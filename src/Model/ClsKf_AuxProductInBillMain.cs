/*
 * Holds the header of one bill in public fields: number, department, warehouse and several person
 * IDs, a red/blue flag, date and period, remark, inner bill number and explanation, then the
 * action name and date strings. Unlike most headers here it has no bill type, status or check-flow
 * fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 联副产品入库单主表
    /// </summary>
    public class ClsKf_AuxProductInBillMain
    {
        public string HBillNo;
        public long HDeptID;
        public long HSCWHID;
        public long HKeeperID;
        public long HSupID;
        public long HManagerID;
        public long HEmpID;
        public long HWHID;
        public long HSecManagerID;
        /// <summary>
        /// HRedBlueFlag is a bool defaulting to false.
        /// </summary>
        public bool HRedBlueFlag;
        /// <summary>
        /// HDate is a DateTime and defaults to DateTime.MinValue; the other date fields are strings
        /// that default to null.
        /// </summary>
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public string HInnerBillNo;
        public string HExplanation;
        public long HInterID;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
