/*
 * Holds one team record. The department appears both as HDeptID and HDeptNumber, and each is
 * assigned on its own. The record also carries an employee count, a process ID and a bar code.
 */
namespace Model
{
    /// <summary>
    /// 班组设置
    /// </summary>
    public class ClsGy_Group_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HEmpQty;
        public long HDeptID;
        public string HDeptNumber;
        public long HProcID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public string HBarCode;
        public long HItemID;
    }
}
