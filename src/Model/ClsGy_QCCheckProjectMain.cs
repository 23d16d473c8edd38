/*
 * Holds one header record as public fields with no methods. System supplies DateTime for HDate,
 * and the other date-like fields are strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// 检验方案主表
    /// </summary>
    public class ClsGy_QCCheckProjectMain
    {
        public long HInterID;
        public string HBillNo;
        /// <summary>
        /// An unset HDate holds DateTime.MinValue, while the string date fields below start as
        /// null.
        /// </summary>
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
        /// <summary>
        /// HMaterID, HMaterNumber, HUnitID and HUnitNumber are set independently. Nothing here
        /// keeps the ids and numbers in step.
        /// </summary>
        public long HMaterID;
        public string HName;
        public string HMaterNumber;
        public long HMaterTypeID;
        public long HUnitID;
        public string HUnitNumber;
        /// <summary>
        /// HStandard is a bool that starts as false.
        /// </summary>
        public bool HStandard;
        public long HProcID;
        public long HDeptID;
    }
}
