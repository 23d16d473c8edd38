/*
 * Holds the header of a process plan change bill as public fields. It has the same field names and
 * types as ClsSc_ProcessPlanMain, declared in a different order, so values copy field by field
 * without casts. It contains no logic.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序计划变更单主表
    /// </summary>
    public class ClsSc_ProcessPlanChangeMain
    {
        public string HBillType;
        public string HCheckDate;
        public int HBillStatus;
        public string HCloseMan;
        public string HCloseDate;
        public bool HCloseType;
        public long HYear;
        public long HPeriod;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        /// <summary>
        /// HPlanQty has no range check, so zero or negative values are stored as given.
        /// </summary>
        public double HPlanQty;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public string HExplanation;
        public string HRemark;
        public string HInnerBillNo;
        public string HBacker;
        public string HBackDate;
        public string HChecker;
        public string HMaker;
        public string HMakeDate;
        public string HUpDater;
        public string HUpDateDate;
        public string HDeleteMan;
        public string HDeleteDate;
    }
}
