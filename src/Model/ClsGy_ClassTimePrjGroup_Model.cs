/*
 * Holds one accounting-method group record as public fields: the shared base-data block plus plain
 * long department and group IDs.
 */
namespace Model
{
    /// <summary>
    /// 核算方式组设置
    /// </summary>
    public class ClsGy_ClassTimePrjGroup_Model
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
        public long HDeptID;
        public long HGroupID;
        public long HItemID;
    }
}
