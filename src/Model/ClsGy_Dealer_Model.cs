/*
 * Holds one dealer entry with the common code-list fields, plus HOfficeID as a long link.
 */
namespace Model
{
    /// <summary>
    /// 经销商设置
    /// </summary>
    public class ClsGy_Dealer_Model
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
        public long HOfficeID;
        public long HItemID;
    }
}
