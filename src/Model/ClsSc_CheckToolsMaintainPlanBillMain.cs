/*
 * Holds one header record in public mutable fields with no logic. Its fields match the
 * DotCheckPlan main class name for name and type, with HCycleUnit and HCheckCycle where the
 * Maintain main class has HPlanNo and HPlanInterID.
 */
using System;

namespace Model
{
    /// <summary>
    /// 检具保养计划表主表
    /// </summary>
    public class ClsSc_CheckToolsMaintainPlanBillMain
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
        public string HCycleUnit;
        /// <summary>
        /// HCheckCycle is a long starting at 0 and HCycleUnit is a free string; no unit list or
        /// minimum is enforced.
        /// </summary>
        public long HCheckCycle;
        public string HExplanation;
        public string HInnerBillNo;
        public DateTime HBeginDate;
        public DateTime HEndDate;
    }
}
