/*
 * Holds one header record as public fields with no methods or checks, and each field starts at its
 * C# default. Unlike the other approval-flow headers, it has no HSupID, HWHID, HSCWHID or
 * HRedBlueFlag. It adds HICCard, a string that no other header here has.
 */
using System;

namespace Model
{
    /// <summary>
    /// 生产领料单主表
    /// </summary>
    public class ClsKf_MateOutRequestBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        /// <summary>
        /// HBillStatus is an int with no enum or range check, so any integer is accepted.
        /// </summary>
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
        public long HEmpID;
        public long HManagerID;
        public long HSecManagerID;
        public long HKeeperID;
        public long HDeptID;
        public string HExplanation;
        public string HInnerBillNo;
        /// <summary>
        /// HICCard is a free string with no format check, and it is null until assigned.
        /// </summary>
        public string HICCard;
    }
}
