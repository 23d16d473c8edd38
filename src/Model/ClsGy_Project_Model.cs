/*
 * Holds one record as public fields with no methods. HCusID, HDeptID and HEmpID are plain longs
 * with no lookup here.
 */
namespace Model
{
    /// <summary>
    /// 项目工程设置
    /// </summary>
    public class ClsGy_Project_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HCusID;
        public long HDeptID;
        public long HEmpID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HItemID;
    }
}
