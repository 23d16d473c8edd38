/*
 * Holds one record as public fields with no methods. HEnglishName is a separate string from HName
 * and is never filled from it.
 */
namespace Model
{
    /// <summary>
    /// 支付方式
    /// </summary>
    public class ClsGy_PaymentMode_Model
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
        public string HEnglishName;
        public long HItemID;
    }
}
