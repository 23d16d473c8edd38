/*
 * Holds one record as public fields with no logic. HUseFlag is a string, so it accepts any text or
 * null.
 */
namespace Model
{
    /// <summary>
    /// 检验项目类别设置
    /// </summary>
    public class ClsGy_QCCheckClass_Model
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
        public string HUseFlag;
        public long HItemID;
    }
}
