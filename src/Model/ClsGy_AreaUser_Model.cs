/*
 * Holds one residential-area record as public fields, adding a free-text HAddress string to the
 * shared base-data block.
 */
namespace Model
{
    /// <summary>
    /// 小区设置
    /// </summary>
    public class ClsGy_AreaUser_Model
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
        public string HAddress;
        public long HItemID;
    }
}
