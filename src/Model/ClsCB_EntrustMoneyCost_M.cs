/*
 * Declares a flat record of money-cost values for one material in one HYear and HPeriod. It keeps
 * a current HPrice beside HPrice_New, HPrice_H and HPrice_L, and has no logic relating them.
 */
namespace Model
{
    public class ClsCB_EntrustMoneyCost_M
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public long HRelationInterID;
        public long HMaterID;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public long HDeptID;
        public string HRemark;
        public double HPrice_New;
        public double HPrice_H;
        public double HPrice_L;
        public long HProcID;
    }
}
