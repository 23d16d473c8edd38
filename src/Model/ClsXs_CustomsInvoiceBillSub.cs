/*
 * Holds one detail row as public fields with no DateTime, close or remark fields, so the file
 * needs no using directive. HMoney is stored as assigned, not derived from HPrice.
 */
namespace Model
{
    /// <summary>
    /// 报关发票明细
    /// </summary>
    public class ClsXs_CustomsInvoiceBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HUnitID;
        public string HSPEC;
        public string HDescription;
        public double HNetWeight;
        public double HGrossWeight;
        public double HPrice;
        public double HMoney;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
