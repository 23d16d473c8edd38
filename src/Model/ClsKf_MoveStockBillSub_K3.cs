/*
 * Declares eighteen public fields and no methods; each one also appears with the same name and
 * type in ClsKf_MoveStockBillSub, so values can be copied across field by field.
 */
namespace Model
{
    public class ClsKf_MoveStockBillSub_K3
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HPropertyID;
        public string HBatchNo;
        public double HQty;
        public long HUnitID;
        public double HPrice;
        public double HMoney;
        public string HRemark;
        public long HSCWHID;
        public long HSCSPID;
        public long HWHID;
        public long HSPID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public long HSourceInterID;
        public long HSourceEntryID;
    }
}
