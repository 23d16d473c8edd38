/*
 * Six public fields with no logic; unset numbers read 0 and strings null.
 */
namespace Model
{
    public class ClsSc_MouldProdInBillSub
    {
        public double HMoney;
        public double HPrice;
        public double HQty;
        public string HBarCode;
        public string HBatchNo;
        public long HMaterID;
    }
}
