/*
 * Holds a list header as public fields with no logic. Beyond the common approval and audit fields,
 * it carries material and unit both as long IDs and as number strings, plus HCusID,
 * HMaterNumberByCus and usage data in HUseFlag, HUseMan and HUseDate. Nothing keeps an ID in step
 * with its number string.
 */
using System;

namespace Model
{
    /// <summary>
    /// 设备清单主表
    /// </summary>
    public class ClsMI_EquipmentBillMain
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
        public long HMaterID;
        public string HMaterNumber;
        public long HMaterTypeID;
        public long HUnitID;
        public string HUnitNumber;
        public string HMaterNumberByCus;
        public long HCusID;
        public string HName;
        /// <summary>
        /// A bool that defaults to false, while HUseFlag beside it is a string.
        /// </summary>
        public bool HStandard;
        public string HUseFlag;
        public string HUseMan;
        public string HUseDate;
    }
}
