/*
 * Holds one exception-rate entry in which HPayMoney is a float, so an amount keeps only about
 * seven significant digits.
 */
namespace Model
{
    /// <summary>
    /// 异常工价设置
    /// </summary>
    public class ClsGy_ErrWorkPrice_Model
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
        public float HPayMoney;
        public long HItemID;
    }
}
