/*
 * Holds one record in public fields with no methods or checks.
 */
namespace Model
{
    /// <summary>
    /// 供应商设置
    /// </summary>
    public class ClsGy_Supplier_Model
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
        /// HTaxRate is a float with no range check, so 13, 0.13 and negative values are all
        /// accepted alike.
        /// </summary>
        public float HTaxRate;
        public string HCountry;
        public string HCorMan;
        public string HEnglishName;
        public string HEnglishAddress;
        /// <summary>
        /// HCurID, HSSID and HAreaID are plain longs that start at 0 until set.
        /// </summary>
        public long HCurID;
        public long HSSID;
        public long HAreaID;
        public long HItemID;
        public string HBarCode;
    }
}
