/*
 * Holds one header record in public mutable fields with no constructor or checks. Every field
 * starts at its type default: null for strings, 0 for numbers, false for HCloseType and
 * DateTime.MinValue for the DateTime fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具维修工单主表
    /// </summary>
    public class ClsSb_MouldRepairWorkBillMain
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
        /// <summary>
        /// These dates are strings, not DateTime, so any text is kept as given and no format is
        /// checked.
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
        public long HMouldID;
        public long HEquipID;
        public long HRepairID;
        public long HEmpID;
        public long HManagerID;
        public long HDeptID;
        public DateTime HRepairBeginDate;
        public DateTime HRepairEndDate;
        public string HRepairContent;
        public string HCycleUnit;
        /// <summary>
        /// HPlanTimes and HTimes are double here, while HNewDesignLife is float, so copying a
        /// double into it needs an explicit cast.
        /// </summary>
        public double HPlanTimes;
        public double HTimes;
        public string HExplanation;
        public string HInnerBillNo;
        public long HSupID;
        public string HRepairType;
        public string HNewModel;
        public float HNewDesignLife;
    }
}
