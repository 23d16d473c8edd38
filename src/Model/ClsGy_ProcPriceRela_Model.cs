/*
 * Holds one record as public fields with no logic. HMaterID is a plain long, and no link is
 * checked here.
 */
namespace Model
{
    /// <summary>
    /// 定额归集设置
    /// </summary>
    public class ClsGy_ProcPriceRela_Model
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
        public long HMaterID;
        public long HItemID;
    }
}
