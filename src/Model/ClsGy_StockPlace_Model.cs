/*
 * Extends ClsGy_Base_Model with public fields of its own; HWHID, HWhNumber and HWhName are stored
 * separately, so nothing here keeps them in step.
 */
namespace Model
{
    /// <summary>
    /// 仓位设置
    /// </summary>
    public class ClsGy_StockPlace_Model : ClsGy_Base_Model
    {
        public long HSPGroupID;
        public bool HStandard;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public string HBarCode;
        public long HWHID;
        public string HWhNumber;
        public string HWhName;
    }
}
