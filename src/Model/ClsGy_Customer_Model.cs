/*
 * Holds one customer record as public fields with no logic. Contact, bank and tax details are
 * plain strings. Currency, area, employee, credit level and customer type are linked through long
 * IDs, and the rates and quantities are floats.
 */
namespace Model
{
    /// <summary>
    /// 客户设置
    /// </summary>
    public class ClsGy_Customer_Model
    {
        public string HHelpCode;
        public string HShortName;
        public string HAddress;
        public string HLinkMan;
        public string HLinkPhone;
        public string HMobilePhone;
        public string HFax;
        public string HPostalCode;
        public string HEmail;
        public string HBank;
        public string HBankAccount;
        public string HTaxNum;
        /// <summary>
        /// A float keeps about seven significant digits, so a rate such as 0.13 is stored only
        /// approximately.
        /// </summary>
        public float HTaxRate;
        public string HCountry;
        public string HCorMan;
        public string HEnglishName;
        public string HEnglishAddress;
        public long HCurID;
        public long HSSID;
        public long HAreaID;
        /// <summary>
        /// Status is kept as text here, while the customer type is held as a long ID in HCusTypeID.
        /// </summary>
        public string HCusStatus;
        public long HEmpID;
        /// <summary>
        /// These three date-named fields are longs rather than DateTime values, so they hold whole
        /// numbers and not calendar dates.
        /// </summary>
        public long HCreditDate;
        public long HCreditRatingDate;
        public long HMaxCreditRatingDate;
        public float HMonthUseQty;
        public float HForecastCreditRating;
        public long HCreditLevelID;
        public float HCountAccrualRating;
        public float HSubsidyAccrualRating;
        public float HCreditRating;
        public float HMaxCreditRating;
        public long HCusTypeID;
        public long HItemID;
        public string HNumber;
        public string HName;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HBarCode;
        public string HRemark;
    }
}
