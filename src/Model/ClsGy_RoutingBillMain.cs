/*
 * Carries the header of one bill as public fields with no methods, so every value comes from the
 * code that fills it.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工艺路线主表
    /// </summary>
    public class ClsGy_RoutingBillMain
    {
        public long HInterID;
        public string HBillNo;
        public string HName;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public bool HUseFlag;
        public bool HStandard;
        public string HMaterNumber;
        public string HUnitNumber;
        public long HMaterTypeID;
        public long HMaterID;
        public long HUnitID;
        public long HRoutingGroupID;
        public long HMainGroupID;
        /// <summary>
        /// The maker, checker and other audit dates here are strings, unlike HDate and HUseDate, so
        /// their format depends on whoever writes them.
        /// </summary>
        public string HMaker;
        public string HMakeDate;
        public string HBackDate;
        public string HBacker;
        public string HUpDateDate;
        public string HUpDater;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
        public DateTime HUseDate;
        public string HUseMan;
        public long HMainProcID;
        public long HMainCenterID;
        public string HMainTimeUnit;
        public long HMainUnitTime;
        /// <summary>
        /// These float fields keep about seven significant digits, so a value such as 1234567.89 is
        /// stored as 1234567.875.
        /// </summary>
        public float HMainWorkQty;
        public float HMainPrice;
        public float HStdSourceQty;
        public float HAddSourceRate;
        public float HDelSourceRate;
    }
}
