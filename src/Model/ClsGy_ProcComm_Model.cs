/*
 * Holds one record as public fields with no logic. HSNo is a long that starts at 0 when unset.
 */
namespace Model
{
    /// <summary>
    /// 委外工序设置
    /// </summary>
    public class ClsGy_ProcComm_Model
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
        public long HSNo;
        public long HItemID;
    }
}
