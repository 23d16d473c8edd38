/*
 * Carries a bill header as public fields: the period, type, number, status, check-flow and action
 * name/date fields of the other headers here, then a long run of personal, education, contact,
 * insurance, contract and card fields. Mixed types matter when filling it: birth, graduation,
 * insurance, contract and card-expiry dates are DateTime and default to DateTime.MinValue, while
 * stature, weight and level fields are strings that default to null. Nothing here derives or
 * checks any value.
 */
using System;

namespace Model
{
    /// <summary>
    /// 入职申请主表
    /// </summary>
    public class ClsHR_EmpEngageRequestBillMain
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
        public string HName;
        public string HSex;
        public string HMarr;
        /// <summary>
        /// HAge is stored separately from HBirthday; nothing in this class derives one from the
        /// other, so the two can disagree.
        /// </summary>
        public DateTime HBirthday;
        public long HAge;
        public string HBlighty;
        public string HNation;
        public string HBlightyType;
        public string HGovStatus;
        public string HBloodType;
        public string HStature;
        public string HAvoird;
        public string HKnowLev;
        public string HProTitleID;
        /// <summary>
        /// HWantPay is a double and defaults to 0 when unset.
        /// </summary>
        public double HWantPay;
        public string HGradSchool;
        public DateTime HGradDate;
        public string HEngLev;
        public string HCompLev;
        public string HSpec;
        public string HEmail;
        public string HNowAdd;
        public string HHomeAdd;
        public string HIDCard;
        public string HPostalCode;
        public string HLinkPhone;
        public string HOldCompany;
        /// <summary>
        /// HInsuranceStatus is a bool defaulting to false; HInsuranceDate and HInsuranceNo are
        /// neither cleared nor checked against it.
        /// </summary>
        public bool HInsuranceStatus;
        public DateTime HInsuranceDate;
        public string HInsuranceNo;
        public DateTime HContractBDate;
        /// <summary>
        /// HContractYear is not tied to HContractBDate or HContractEDate by any code here; a start
        /// date, HContractYear 3 and an end date one year later can all be stored together.
        /// </summary>
        public long HContractYear;
        public DateTime HContractEDate;
        public DateTime HJobCardEDate;
        public string HJobCardNo;
        public DateTime HCheckCardEDate;
        public DateTime HStayCardEDate;
        public DateTime HHealthCardEDate;
        public string HArchivesNo;
    }
}
