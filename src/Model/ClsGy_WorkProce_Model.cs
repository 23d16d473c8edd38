/*
 * Holds one record in public fields with no logic or validation. Unset strings stay null and unset
 * numbers stay zero.
 */
namespace Model
{
    /// <summary>
    /// 加工程序设置
    /// </summary>
    public class ClsGy_WorkProce_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        /// <summary>
        /// HMakeTime is a string, not a DateTime, so no date format is checked when it is set.
        /// </summary>
        public string HMakeTime;
        public long HItemID;
    }
}
