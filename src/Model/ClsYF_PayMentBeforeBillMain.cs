/*
 * Holds a prepayment bill header as public fields added to the members inherited from
 * DBUtility.ClsXt_BaseBillMain, carrying supplier, currency, bank and money totals.
 */
namespace Model
{
    /// <summary>
    /// 预付款单主表
    /// </summary>
    public class ClsYF_PayMentBeforeBillMain : DBUtility.ClsXt_BaseBillMain
    {
        public string HAccDate;
        public long HSupID;
        public long HAccSupID;
        public long HSSID;
        public long HCurID;
        /// <summary>
        /// HExRate and HDiscountRate are floats beside double totals, so they hold fewer
        /// significant digits.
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
