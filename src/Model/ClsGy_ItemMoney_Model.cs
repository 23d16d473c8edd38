/*
 * Holds one expense-item entry whose HPrice and HRate are doubles, so fractional prices keep about
 * fifteen significant digits.
 */
namespace Model
{
    /// <summary>
    /// 费用项目设置
    /// </summary>
    public class ClsGy_ItemMoney_Model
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
        public double HPrice;
        public double HRate;
        public long HItemID;
    }
}
