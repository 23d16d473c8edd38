/*
 * Holds one customer-material entry: the common code-list fields plus HCusID and HMaterID as long
 * links, with no validity dates.
 */
namespace Model
{
    /// <summary>
    /// 客户对应物料设置
    /// </summary>
    public class ClsGy_MateNumRelation_Model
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
        public long HCusID;
        public long HMaterID;
        public long HItemID;
    }
}
