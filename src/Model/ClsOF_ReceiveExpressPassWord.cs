/*
 * Holds one item record as public fields with no logic. A new instance has null strings, zero
 * numbers and false for both flags.
 */
namespace Model
{
    public class ClsOF_ReceiveExpressPassWord
    {
        public string HUserName;
        public string HExpressPsd;
        public string HNumber;
        public string HName;
        public string HShortNumber;
        public string HHelpCode;
        public long HLevel;
        public long HParentID;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HItemID;
    }
}
