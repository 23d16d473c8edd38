/*
 * Carries the header of an equipment repair dispatch bill as public fields with no behavior.
 * Besides the shared bill fields it stores HEquipID, HRepairID, HEmpID, HManagerID, HDeptID, an
 * HRepairPlanBeginDate/HRepairPlanEndDate range, HRepairContent and HCycleUnit.
 */
using System;

namespace Model
{
    /// <summary>
    /// 设备维修派工单主表
    /// </summary>
    public class ClsSb_EquipRepairSendWorkBillMain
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
        public long HEquipID;
        public long HRepairID;
        public long HEmpID;
        /// <summary>
        /// HPlanTimes is long here, so only whole counts fit, unlike the double field of the same
        /// name in the repair request header.
        /// </summary>
        public long HPlanTimes;
        public long HManagerID;
        public DateTime HRepairPlanBeginDate;
        public DateTime HRepairPlanEndDate;
        public long HDeptID;
        public string HRepairContent;
        public string HCycleUnit;
        public string HExplanation;
        public string HInnerBillNo;
    }
}
