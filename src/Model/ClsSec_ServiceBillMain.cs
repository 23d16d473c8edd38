/*
 * Holds a bill header as public mutable fields with no constructor or checks; numeric fields start
 * at zero, bools at false, strings at null and HDate at default(DateTime).
 */
using System;

namespace Model
{
    /// <summary>
    /// 服务单主表
    /// </summary>
    public class ClsSec_ServiceBillMain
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
        public long HCusID;
        public long HDeptID;
        public long HMaterID;
        public long HUnitID;
        public long HSecTypeID;
        public long HEmpID;
        public long HMangerID;
        public long HWorkCompID;
        public long HRepairTypeID;
        public long HSSID;
        public long HEvaluateStatusID;
        /// <summary>
        /// HRunTimes and HSecTimes are doubles, so fractional values are accepted.
        /// </summary>
        public double HRunTimes;
        public double HSecTimes;
        public double HEveExpense;
        /// <summary>
        /// HExhaust, HFrequency and HTemperature are strings, so any units or numeric format are
        /// left to the caller.
        /// </summary>
        public string HExhaust;
        public string HFrequency;
        public string HTemperature;
        /// <summary>
        /// HSumMoney, HRebate and HRelMoney are independent stored doubles; no code here derives
        /// one from the others, so callers must keep them consistent.
        /// </summary>
        public double HSumMoney;
        public string HCusAdvice;
        public string HExplanation;
        public string HInnerBillNo;
        public double HRebate;
        public double HRelMoney;
        public string HName;
        public double HXCBY;
        public string HServiceType;
        /// <summary>
        /// A bool, so it is false unless set; it is independent of HServiceType.
        /// </summary>
        public bool HDLZS;
        public string HBarCode;
        public string HAddress;
        public string HLinkPhone;
        public string HFax;
    }
}
