/*
 * Declares a logic-free pay-cost record keyed by HYear, HPeriod and HMaterID, with HProcID and a
 * fixed price added.
 */
namespace Model
{
    public class ClsCB_PayMoneyCost_M
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public long HRelationInterID;
        public long HMaterID;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public double HSumMoney;
        public double HRate;
        public long HDeptID;
        public string HRemark;
        public double HPrice_New;
        public double HPrice_H;
        public double HPrice_L;
        /// <summary>
        /// HFixPrice is a float while the other prices are doubles, so assigning a double to it
        /// needs an explicit cast and keeps only about seven significant digits.
        /// </summary>
        public float HFixPrice;
        public long HProcID;
    }
}
