/*
 * Holds the common fields plus HWHID and HBarCode; HWHID is a plain long that stays 0 until set.
 */
namespace Model
{
    /// <summary>
    /// 仓位组设置
    /// </summary>
    public class ClsGy_StockPlaceGroup_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public long HWHID;
        public string HRemark;
        public long HItemID;
        public string HBarCode;
    }
}
