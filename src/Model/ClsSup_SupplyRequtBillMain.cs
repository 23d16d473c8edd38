/*
 * Carries one header record as public mutable fields, with no constructor, logic or validation, so
 * each value is whatever a caller assigns. Unset long and int fields read as 0, strings as null,
 * HCloseType as false, and HDate as DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 供应商资质申请单主表
    /// </summary>
    public class ClsSup_SupplyRequtBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        /// <summary>
        /// Only HDate is a DateTime. These audit dates, like HBookDate further down, are strings,
        /// so no date format is enforced and they cannot be compared as dates without parsing.
        /// </summary>
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
        public string HInfoForm;
        public string HRequtType;
        public string HAdvice;
        public string HLicence;
        public string HAcreage;
        public string HRatePayingNo;
        public string HProduct;
        public string HSuperiority;
        public string HAddress;
        public long HSupID;
        public string HBankroll;
        public string HLawMan;
        public string HBookDate;
        /// <summary>
        /// HEmpCount is a long, but HComScopeID and HComKindID are strings despite their ID suffix,
        /// so they hold any text rather than a numeric id.
        /// </summary>
        public long HEmpCount;
        public string HComScopeID;
        public string HComKindID;
        public string HFax;
        public string HLinkMan;
        public string HLinkPhone;
        public long HEmpID;
        public long HDeptID;
        public long HSchemeID;
        public string HExplanation;
    }
}
