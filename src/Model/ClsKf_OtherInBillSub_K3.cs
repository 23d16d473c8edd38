/*
 * Declares sixteen public fields and no methods; HAuxQtyMust and HAuxqty sit beside HQtyMust and
 * HQty as independent doubles that nothing here relates.
 */
namespace Model
{
    public class ClsKf_OtherInBillSub_K3
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HPropertyID;
        public string HBatchNo;
        public double HQtyMust;
        public double HQty;
        public long HUnitID;
        public double HAuxQtyMust;
        public double HAuxqty;
        public double HAuxPlanPrice;
        public double HAuxprice;
        public double HAmount;
        public string HRemark;
        public long HDCStockID;
        public long HDCSPID;
    }
}
