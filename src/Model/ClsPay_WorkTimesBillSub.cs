/*
 * Holds one detail row of times, days and counts as public fields. These are stored separately,
 * and nothing here derives one from another.
 */
using System;

namespace Model
{
    /// <summary>
    /// 考勤汇报单明细
    /// </summary>
    public class ClsPay_WorkTimesBillSub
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
        public long HEmpID;
        public float HEmpRate;
        /// <summary>
        /// Times and days are float, so fractional values such as 0.5 fit. Counts such as HLateQty
        /// and HEarlyQty are long and cannot hold fractions.
        /// </summary>
        public float HPMTimes;
        public float HAMTimes;
        public float HBaseTimes;
        public float HBaseDays;
        public float HOverTimes;
        public float HOverDays;
        public float HLeaveTimes;
        public float HLeaveDays;
        public long HLateQty;
        public float HLateTimes;
        public long HEarlyQty;
        public float HEarlyTimes;
        public long HOutForEmpQty;
        public float HOutForEmpTimes;
        public long HOutForComQty;
        public float HOutForComTimes;
        /// <summary>
        /// HAbsentDays is a long, unlike the float HBaseDays, HOverDays and HLeaveDays, so a value
        /// such as 0.5 cannot be stored here.
        /// </summary>
        public long HAbsentDays;
        public bool HRestFlag;
        public long HSchClassID;
        public long HCTPrjID;
        public long HWorkTypeID;
        /// <summary>
        /// HPayMoney and HMoney are separate floats, and neither is computed here.
        /// </summary>
        public float HPayMoney;
        public float HMoney;
    }
}
