/*
 * Holds one record as public fields with no behaviour. HEnglishName is a separate string from
 * HName.
 */
namespace Model
{
    /// <summary>
    /// 项目阶段
    /// </summary>
    public class ClsGy_ProjectStep_Model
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
