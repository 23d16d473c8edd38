/*
 * Same ten fields as ClsGy_StockInStyle_Model in the same order, kept as a separate class with no
 * shared base.
 */
namespace Model
{
    /// <summary>
    /// 出库类型设置
    /// </summary>
    public class ClsGy_StockOutStyle_Model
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
