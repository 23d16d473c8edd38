/*
 * Holds the header of a rework process plan as public fields with no logic, using the same fields
 * as ClsSc_ProcessPlanMain plus HCheckFlowID. HPlanBeginDate and HPlanEndDate are non-nullable, so
 * an unset range reads as DateTime.MinValue on both ends and nothing checks their order. HPlanQty
 * is a double with no range check, so zero or negative values are kept as given.
 */
using System;

namespace Model
{
    /// <summary>
    /// 返工工序主表
    /// </summary>
    public class ClsSc_ProcessBackPlanMain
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
        public string HInnerBillNo;
    }
}
