/*
 * Holds one campaign-type record as public fields, with only the shared base-data block and no
 * behavior.
 */
namespace Model
{
    /// <summary>
    /// 活动类型
    /// </summary>
    public class ClsGy_CampaignType_Model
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
