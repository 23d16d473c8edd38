/*
 * Holds one fault-reason record as public fields: the shared base-data block plus a free-text
 * HExplanation.
 */
namespace Model
{
    /// <summary>
    /// 故障原因设置
    /// </summary>
    public class ClsGy_ConkReason_Model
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
        public string HExplanation;
        public long HItemID;
    }
}
