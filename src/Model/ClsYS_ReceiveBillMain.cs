/*
 * Holds one 收款单 header as plain public fields with no logic, so whatever fills or reads it must
 * set and check every value itself. Amounts are doubles and the two rates are floats. HDate is
 * typed as a date, while the other date and user fields are kept as text.
 */
using System;

namespace Model
{
    /// <summary>
    /// 收款单主表
    /// </summary>
    public class ClsYS_ReceiveBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        /// <summary>
        /// HDate is the only DateTime on the header. HCheckDate, HMakeDate, HCloseDate and the
        /// other date fields are strings, so code that compares or sorts them has to parse them
        /// first.
        /// </summary>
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
        public string HAccDate;
        public long HCusID;
        public long HAccCusID;
        public long HSSID;
        public long HCurID;
        /// <summary>
        /// HExRate and HDiscountRate are float, while every money field is double, so a rate keeps
        /// only about seven significant digits.
        /// </summary>
        public float HExRate;
        public long HDeptID;
        public long HEmpID;
        public double HSumMoney;
        public long HBankID;
        public string HBankNo;
        public string HExplanation;
        public string HInnerBillNo;
        public double HCheckMoney;
        public double HCheckMoneyFor;
        public double HRemainMoney;
        public long HCheckStatus;
        public string HSSNum;
        public float HDiscountRate;
        public double HRelSumMoney;
        public double HSumMoneyBB;
        public double HRelSumMoneyBB;
    }
}
