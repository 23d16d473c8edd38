/*
 * Holds one bank record as public fields. HBankNo and HBankNoName are free strings with no format
 * check.
 */
namespace Model
{
    /// <summary>
    /// 银行设置
    /// </summary>
    public class ClsGy_Bank_Model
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
        public string HBankNo;
        public string HBankNoName;
        public long HItemID;
    }
}
