/*
 * Holds the common fields plus HVirtualWHID, a plain long in the position HWHID has in
 * ClsGy_StockPlaceGroup_Model.
 */
namespace Model
{
    /// <summary>
    /// 虚仓仓位组设置
    /// </summary>
    public class ClsGy_VirtualStockPlaceGroup_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public long HVirtualWHID;
        public string HRemark;
        public long HItemID;
    }
}
