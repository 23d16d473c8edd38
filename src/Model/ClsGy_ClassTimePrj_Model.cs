/*
 * Holds one accounting-method record as public fields. Unlike the group class, it has no help
 * code, short number, level or end flag.
 */
namespace Model
{
    /// <summary>
    /// 核算方式设置
    /// </summary>
    public class ClsGy_ClassTimePrj_Model
    {
        public string HNumber;
        public string HName;
        public long HParentID;
        public bool HStopflag;
        public string HRemark;
        public long HDeptID;
        public long HGroupID;
        public long HItemID;
    }
}
