/*
 * Holds one defect-reason record as public fields. It ties the record to a department and a
 * process by plain long IDs and carries a barcode string; nothing is validated.
 */
namespace Model
{
    /// <summary>
    /// 不良原因设置
    /// </summary>
    public class ClsGy_BadReason_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HDeptID;
        public long HProcID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HItemID;
        public string HBarCode;
    }
}
