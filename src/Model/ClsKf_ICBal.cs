/*
 * Holds one balance row as public fields with no logic. HYear, HPeriod, HMaterID and HBatchNo are
 * stored alongside begin, receive, send and end quantities, the matching amounts, year-to-date
 * totals and difference figures. Nothing here computes an end value from the begin, receive and
 * send values.
 */
namespace Model
{
    public class ClsKf_ICBal
    {
        public long HYear;
        public long HPeriod;
        public long HMaterID;
        public string HBatchNo;
        /// <summary>
        /// HBeginQty and HEndQty are float while the receive and send quantities are double, so a
        /// double total assigned to them needs an explicit cast and keeps about seven significant
        /// digits.
        /// </summary>
        public float HBeginQty;
        public double HReceive;
        public double HSend;
        public double HYtdReceive;
        public double HYtdSend;
        public float HEndQty;
        /// <summary>
        /// Like the quantities, the amount fields (begin, debit, credit, end) are independent, and
        /// none is derived from the others here.
        /// </summary>
        public double HBeginBal;
        public double HDebit;
        public double HCredit;
        public double HEndBal;
        public double HYtdDebit;
        public double HYtdCredit;
        public double HBeginDiff;
        public double HReceiveDiff;
        public double HSendDiff;
        public double HEndDiff;
        public double HYtdReceiveDiff;
        public double HYtdSendDiff;
    }
}
