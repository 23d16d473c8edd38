/*
 * Holds one insurance-item entry with the common code-list fields plus HMakeTime, which here is a
 * string rather than a DateTime.
 */
namespace Model
{
    /// <summary>
    /// 保险项目设置
    /// </summary>
    public class ClsGy_InsuranceItem_Model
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
        public string HMakeTime;
        public long HItemID;
    }
}
