/*
 * Holds the common fields plus HRate as float and HStandard as bool; HRate defaults to 0, so a
 * rate left unset zeroes any product it is used in.
 */
namespace Model
{
    /// <summary>
    /// 计量单位设置
    /// </summary>
    public class ClsGy_Unit_Model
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
        public float HRate;
        public bool HStandard;
        public long HItemID;
        public string HBarCode;
    }
}
