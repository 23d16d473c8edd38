/*
 * Carries the header of an equipment repair acceptance bill as public fields with no behavior.
 * HYear, HPeriod and the bill type fields come first, with a bool HCloseType. The repair fields
 * follow: HEquipID, HEmpID, HManagerID, HCheckBeginDate, HDeptID and HCheckResult.
 */
using System;

namespace Model
{
    /// <summary>
    /// 设备维修验收单主表
    /// </summary>
    public class ClsSb_EquipRepairCheckBillMain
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
        public long HEmpID;
        public long HManagerID;
        public DateTime HCheckBeginDate;
        public long HDeptID;
        /// <summary>
        /// HCheckResult is a free string, so no fixed set of outcomes is enforced in this class.
        /// </summary>
        public string HCheckResult;
        public string HExplanation;
        public string HInnerBillNo;
    }
}
