/*
 * Extends ClsGy_Base_Model with its own public fields; HVirtualSPGroupID is a plain long that
 * starts at 0.
 */
namespace Model
{
    /// <summary>
    /// 虚仓仓位设置
    /// </summary>
    public class ClsGy_VirtualStockPlace_Model : ClsGy_Base_Model
    {
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HVirtualSPGroupID;
        public bool HStandard;
    }
}
