/*
 * Declares twenty-one public fields and no methods; the HSource and HPOOrder groups each keep a
 * bill number and ids as separate fields, and nothing here checks them against each other.
 */
namespace Model
{
    public class ClsKf_POStockInBillSub_K3
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HPropertyID;
        public string HBatchNo;
        public double HQtyMust;
        public double HQty;
        public long HUnitID;
        /// <summary>
        /// An independent double; nothing ties it to HQty.
        /// </summary>
        public double HAuxQty;
        public double HPrice;
        public double HMoney;
        public string HRemark;
        public long HWHID;
        public long HSPID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HPOOrderBillNo;
        public long HPOOrderInterID;
        public long HPOOrderEntryID;
    }
}
