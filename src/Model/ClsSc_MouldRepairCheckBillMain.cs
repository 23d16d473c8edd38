/*
 * Groups the values of one bill header as public mutable fields with no logic. Unlike most headers
 * here it has no bool field. Unset longs and ints read 0, strings null and HDate
 * DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具维修验收单主表
    /// </summary>
    public class ClsSc_MouldRepairCheckBillMain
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
        public long HMouldID;
        /// <summary>
        /// HCheckBeginDate and HCheckResult are strings, so no date or result format is enforced by
        /// this class.
        /// </summary>
        public string HCheckBeginDate;
        public string HCheckResult;
        public long HEmpID;
        public long HManagerID;
        public long HDeptID;
        public string HInnerBillNo;
        public string HExplanation;
    }
}
