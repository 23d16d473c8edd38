/*
 * Holds one deduction entry with the common code-list fields, and no amount or rate is stored on
 * it.
 */
namespace Model
{
    /// <summary>
    /// 扣款设置
    /// </summary>
    public class ClsGy_DeductItem_Model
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
