/*
 * Holds one duty entry with the common code-list fields, plus HUserGroupID as a long link.
 */
namespace Model
{
    /// <summary>
    /// 职务设置
    /// </summary>
    public class ClsGy_Duty_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HUserGroupID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HItemID;
    }
}
