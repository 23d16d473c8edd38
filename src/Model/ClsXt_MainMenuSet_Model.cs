/*
 * Holds one main menu setting as public fields: tree placement values (parent, level, end flag)
 * plus show, select and stop flags, all false until set.
 */
namespace Model
{
    /// <summary>
    /// 主菜单设置
    /// </summary>
    public class ClsXt_MainMenuSet_Model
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
        public bool HShowFlag;
        public bool HSelFlag;
        public long HItemID;
    }
}
