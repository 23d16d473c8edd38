/*
 * Holds one record's header as public mutable fields with no constructor or logic, so each value
 * stays at its type default until set.
 */
using System;

namespace Model
{
    /// <summary>
    /// 供应商档案主表
    /// </summary>
    public class ClsSup_SupplyFileMain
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
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortName;
        public string HCheckStatus;
        /// <summary>
        /// HFoundDate, HBookDate, HBeginDate and HEndDate are strings, so this class checks no date
        /// format or order.
        /// </summary>
        public string HFoundDate;
        /// <summary>
        /// HSupStatusID, HComScopeID, HComKindID, HComTypeID, HComSortID, HSupSortID and HSupTypeID
        /// are strings, while HComTradeID, HDeptID and HManagerID are long, so copying between the
        /// two kinds needs conversion.
        /// </summary>
        public string HSupStatusID;
        public string HComScopeID;
        public string HComKindID;
        public string HComTypeID;
        public string HComSortID;
        public string HSupSortID;
        public string HSupTypeID;
        public string HLawMan;
        public string HLinkMan;
        public string HLinkPhone;
        public string HFax;
        public string HBankroll;
        public string HBookNo;
        public long HComTradeID;
        public string HCountry;
        public string HProvince;
        public string HCity;
        public long HDeptID;
        public long HManagerID;
        public string HBookDate;
        public string HBeginDate;
        public string HEndDate;
        public string HBrand;
        /// <summary>
        /// HEmpCount is a long, while HBankroll is kept as text.
        /// </summary>
        public long HEmpCount;
        public string HTaxNo;
        /// <summary>
        /// HTaxRate is a float, as in ClsSup_QuotePriceBillSub.
        /// </summary>
        public float HTaxRate;
        public string HPostNo;
        public string HComAddress;
        public string HBankName;
        public string HBankAccNo;
        public string HSellBound;
        /// <summary>
        /// HSupID is a long separate from HInterID; nothing here assigns one from the other.
        /// </summary>
        public long HSupID;
    }
}
