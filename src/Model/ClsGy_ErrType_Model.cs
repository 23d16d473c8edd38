/*
 * Holds one exception-type entry with the common code-list fields, plus HBarCode kept as a plain
 * string.
 */
namespace Model
{
    /// <summary>
    /// 异常类型设置
    /// </summary>
    public class ClsGy_ErrType_Model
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
        public string HBarCode;
        public long HItemID;
    }
}
