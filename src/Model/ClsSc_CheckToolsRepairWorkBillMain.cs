/*
 * Holds one header record in public mutable fields with no logic. Every field starts at its type
 * default: null for strings, 0 for numbers, and DateTime.MinValue for HDate and the repair begin
 * and end dates.
 */
using System;

namespace Model
{
    /// <summary>
    /// 检具维修工单主表
    /// </summary>
    public class ClsSc_CheckToolsRepairWorkBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public int HBillStatus;
        public string HBillType;
        public string HBillSubType;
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
        public long HCheckToolsID;
        public long HRepairID;
        public DateTime HRepairBeginDate;
        public DateTime HRepairEndDate;
        public string HRepairContent;
        public string HCycleUnit;
        /// <summary>
        /// HPlanTimes, HTimes and HNewDesignLife are float with about seven significant digits, so
        /// 16777217 reads back as 16777216. The Mould main class holds the times as double, so
        /// copying from it needs an explicit cast.
        /// </summary>
        public float HPlanTimes;
        public float HTimes;
        public long HEmpID;
        public long HManagerID;
        public long HDeptID;
        public long HSupID;
        public string HRepairType;
        public float HNewDesignLife;
        public string HExplanation;
        public string HInnerBillNo;
    }
}
