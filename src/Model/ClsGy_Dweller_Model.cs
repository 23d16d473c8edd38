/*
 * Holds one resident record in which every date-like field (HMakeTime, HBirthDay, HContactDate,
 * HMadeDate) is a string. Nothing here enforces a format or range on them, and comparing two of
 * them compares text, not time.
 */
namespace Model
{
    /// <summary>
    /// 居民设置
    /// </summary>
    public class ClsGy_Dweller_Model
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
        public string HMakeTime;
        public string HSex;
        /// <summary>
        /// The ID card number is a string, so leading zeros and letters are kept as entered.
        /// </summary>
        public string HIDCard;
        public string HBirthDay;
        public string HLinkPhone;
        public string HMobilePhone;
        public string HEmail;
        public string HBank;
        public string HBankAccount;
        public string HContactDate;
        public string HMarr;
        public string HHomeAdd;
        public string HNowAdd;
        public string HKnowLev;
        public string HBlightyType;
        public string HGovStatus;
        public string HNation;
        public string HBlighty;
        public string HMadeDate;
        public long HItemID;
    }
}
