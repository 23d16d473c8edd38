/*
 * Holds one product file record as public fields: the shared bill fields plus product identity,
 * customer and maintenance figures.
 */
using System;

namespace Model
{
    /// <summary>
    /// 产品档案主表
    /// </summary>
    public class ClsCrm_ProductFileMain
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
        /// <summary>
        /// HNumber, HName, HModel and HModel2 are independent strings that stay null until set.
        /// </summary>
        public string HNumber;
        public string HName;
        public string HModel;
        public string HModel2;
        public long HMaterID;
        public long HUnitID;
        public DateTime HOutComDate;
        public string HBarCode;
        public long HDeptID;
        public long HCusID;
        /// <summary>
        /// The work-time and maintenance figures are floats, except HFreeMaintainCount, which is a
        /// long, so the floats hold about seven significant digits.
        /// </summary>
        public float HWorkTimes;
        public long HFreeMaintainCount;
        public float HFirstMaintainHour;
        public float HAfterMaintainHour;
        public float HFreeMaintainYear;
        public float HFreeMaintainTime;
        public string HYQTNo;
        /// <summary>
        /// HRunTimes is a DateTime, unlike the float time fields above, and defaults to
        /// DateTime.MinValue; HStopCheck is a bool defaulting to false.
        /// </summary>
        public DateTime HRunTimes;
        public bool HStopCheck;
    }
}
