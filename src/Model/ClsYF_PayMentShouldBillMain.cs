/*
 * Holds the header of a payables note as public fields: workflow stamps, then sign, account and
 * mature dates, amounts and rates, and acceptor and payer details. Nothing here computes or checks
 * any of them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 应付票据主表
    /// </summary>
    public class ClsYF_PayMentShouldBillMain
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
        public string HBillStyle;
        public DateTime HSignDate;
        public DateTime HAccDate;
        /// <summary>
        /// HMatureDate and HPayDays are stored separately, so nothing keeps HMatureDate equal to
        /// HSignDate plus HPayDays.
        /// </summary>
        public DateTime HMatureDate;
        public long HCurID;
        public float HExRate;
        public int HExType;
        public long HPayDays;
        /// <summary>
        /// Bill and finish amounts are floats with about seven significant digits, so a value such
        /// as 12345678.9 is held as 12345679. Nothing keeps the Std amounts in step with HExRate.
        /// </summary>
        public float HBillMoney;
        public float HBillMoneyStd;
        public float HBillRate;
        public float HFinishMoney;
        public float HFinishMoneyStd;
        public float HFinishRate;
        public string HAcceptor;
        public long HSupID;
        public string HPayer;
        public string HPayAddr;
        public string HContractNo;
        public long HDeptID;
        public long HEmpID;
        public long HBankID;
        public string HBankNo;
        public bool HQuashFlag;
        public string HExplanation;
        public string HMadeBillAddr;
        public string HMadeBillMan;
        public string HInnerBillNo;
    }
}
