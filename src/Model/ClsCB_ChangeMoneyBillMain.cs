/*
 * Holds the header of one cost-adjustment bill as public fields with no constructor or logic, so
 * every field starts at its type default (null, 0, false or DateTime.MinValue) until a caller sets
 * it. Its detail rows, ClsCB_ChangeMoneyBillSub, also carry a long HInterID.
 */
using System;

namespace Model
{
    /// <summary>
    /// 成本调整单主表
    /// </summary>
    public class ClsCB_ChangeMoneyBillMain
    {
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HSecManagerID;
        public long HSupID;
        public long HSCWHID;
        public long HWHID;
        public long HKeeperID;
        public long HEmpID;
        public long HManagerID;
        public long HDeptID;
        public string HExplanation;
        public string HInnerBillNo;
        public long HInterID;
        /// <summary>
        /// HBillStatus is an int while the check-item and flow ids beside it are longs; nothing
        /// here limits which status values are allowed.
        /// </summary>
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HBackRemark;
        public string HMainSourceBillType;
        public long HMainSourceInterID;
        public long HMainSourceEntryID;
        public string HMainSourceBillNo;
        public long HPrintQty;
        public string HBillType;
        public string HBillSubType;
        /// <summary>
        /// The back, check, make, update, close and delete dates here are DateTime values rather
        /// than strings, so an unset one reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime HBackDate;
        public string HBacker;
        public DateTime HCheckDate;
        public string HChecker;
        public string HMaker;
        public DateTime HMakeDate;
        public DateTime HUpDateDate;
        public string HUpDater;
        public DateTime HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HDeleteDate;
        public string HDeleteMan;
    }
}
