/*
 * Holds one record as plain public fields with no methods. Strings start as null and numbers as 0.
 */
namespace Model
{
    /// <summary>
    /// 品质处理意见
    /// </summary>
    public class ClsGy_QCResult2_Model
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
        public long HItemID;
    }
}
