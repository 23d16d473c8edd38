/*
 * Carries the header of an equipment maintenance plan as public fields without logic. It matches
 * the maintenance record header, except that HCycleUnit and HCheckCycle stand where that one has
 * HPlanNo.
 */
using System;

namespace Model
{
    /// <summary>
    /// 设备保养计划主表
    /// </summary>
    public class ClsSb_EquipMaintainPlanBillMain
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
        public long HEquipID;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public string HCycleUnit;
        /// <summary>
        /// HCheckCycle is a long read together with the string HCycleUnit. It starts at 0, and
        /// nothing here rejects zero or negative values.
        /// </summary>
        public long HCheckCycle;
        public string HExplanation;
        public string HInnerBillNo;
    }
}
