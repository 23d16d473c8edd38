/*
 * Holds the common ten fields plus an HEnglishName string; all values are public and unchecked.
 */
namespace Model
{
    /// <summary>
    /// 工作项目
    /// </summary>
    public class ClsGy_WorkItem_Model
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
        public string HEnglishName;
        public long HItemID;
    }
}
