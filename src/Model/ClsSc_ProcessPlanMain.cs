/*
 * Holds the header of a process plan as public fields with no constructor or methods, so every
 * field keeps its type's default until set. HDate and the plan range are DateTime and read as
 * DateTime.MinValue when unset. The check, make, update, close and delete dates are strings that
 * are null when unset, so code testing for an unset date needs a different check for each kind.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序计划单主表
    /// </summary>
    public class ClsSc_ProcessPlanMain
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
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public double HPlanQty;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public string HExplanation;
        public string HRemark;
        public string HInnerBillNo;
        public string HBacker;
        public string HBackDate;
        public string HChecker;
        public string HCheckDate;
        public string HMaker;
        public string HMakeDate;
        public string HUpDater;
        public string HUpDateDate;
        public string HCloseMan;
        public string HCloseDate;
        public bool HCloseType;
        public string HDeleteMan;
        public string HDeleteDate;
    }
}
