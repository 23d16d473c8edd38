/*
 * Holds one record as public fields with no methods. System is imported for the DateTime
 * HMakeTime, which starts at DateTime.MinValue when unset.
 */
using System;

namespace Model
{
    /// <summary>
    /// 包装方式
    /// </summary>
    public class ClsGy_PackType_Model
    {
        public string HNumber;
        public string HName;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public string HHelpCode;
        /// <summary>
        /// HUseFlag is a string rather than a bool, so any text or null is accepted.
        /// </summary>
        public string HUseFlag;
        public DateTime HMakeTime;
        public string HMakeEmp;
        public string HPackMaterial;
        /// <summary>
        /// HLenhth, HWidth and HHeight are longs, so only whole-number sizes can be stored.
        /// </summary>
        public long HLenhth;
        public long HWidth;
        public long HHeight;
        public long HItemID;
    }
}
