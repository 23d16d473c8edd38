/*
 * Groups the values of one bill header as public mutable fields with no logic or validation. Unset
 * longs and ints read 0, strings null, both bools false and HDate DateTime.MinValue, so a caller
 * must assign every field it relies on.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具退库单主表
    /// </summary>
    public class ClsSc_MouldProdBackBillMain
    {
        public long HInterID;
        public string HBillNo;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HSupID;
        public long HWHID;
        public long HSCWHID;
        public long HEmpID;
        public long HManagerID;
        public long HSecManagerID;
        public long HKeeperID;
        public long HDeptID;
        public string HExplanation;
        public string HInnerBillNo;
        /// <summary>
        /// A plain bool with no third state; an instance that never sets it reads false.
        /// </summary>
        public bool HRedBlueFlag;
        public string HBillType;
        public string HBillSubType;
        public DateTime HDate;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        /// <summary>
        /// The back, check, make, update, close and delete dates are strings, so no date format is
        /// enforced here.
        /// </summary>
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
    }
}
