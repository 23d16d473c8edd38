/*
 * Has the same ten fields as ClsGy_RepairType_Model, but the two are separate classes, so values
 * must be copied field by field between them.
 */
namespace Model
{
    /// <summary>
    /// 维修项目设置
    /// </summary>
    public class ClsGy_Repair_Model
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
