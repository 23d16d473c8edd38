/*
 * Holds one enterprise record as public fields: the shared base-data block, then contact, bank and
 * registration strings.
 */
namespace Model
{
    /// <summary>
    /// 企业设置
    /// </summary>
    public class ClsGy_Company_Model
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
        /// <summary>
        /// HMakeTime is a string here, unlike the DateTime HMakeTime in other classes, so its
        /// format depends on whoever fills it.
        /// </summary>
        public string HMakeTime;
        public string HShortName;
        public string HAddress;
        public string HLinkMan;
        public string HLinkPhone;
        public string HMobilePhone;
        public string HFax;
        public string HPostalCode;
        /// <summary>
        /// Contact and registration strings such as HEmail and HTaxNum get no format check.
        /// </summary>
        public string HEmail;
        public string HBank;
        public string HBankAccount;
        public string HTaxNum;
        public string HBusinessLicence;
        public string HOrganizationCode;
        public string HSocialCreditCode;
        public long HItemID;
    }
}
