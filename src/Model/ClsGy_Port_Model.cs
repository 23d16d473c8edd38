/*
 * Holds one record as public fields with no methods. HEngName and HCIQNo are free strings with no
 * format check here.
 */
namespace Model
{
    /// <summary>
    /// 港口设置
    /// </summary>
    public class ClsGy_Port_Model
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
        public string HEngName;
        public string HCIQNo;
        public long HItemID;
    }
}
