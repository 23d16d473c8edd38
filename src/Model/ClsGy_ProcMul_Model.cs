/*
 * Holds one record as public fields with no methods. HDeptID and HProcType_N are stored without
 * any lookup or check.
 */
namespace Model
{
    /// <summary>
    /// 工段设置
    /// </summary>
    public class ClsGy_ProcMul_Model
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
        public string HProcType_N;
        public long HItemID;
    }
}
