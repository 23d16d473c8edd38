/*
 * Holds one barcode row as public fields. Warehouse, stock-place, process and group IDs are plain
 * longs, the barcode and batch are strings, and no member checks or links them.
 */
namespace Model
{
    public class ClsGy_BarCodeEdit_Model
    {
        public long HInterID;
        public long HEntryID;
        public string HBillType;
        public long HMaterID;
        public long HProcID;
        public long HWhID;
        public long HSCWhID;
        public long HStockPlaceID;
        public long HOutStockPlaceID;
        public long HGroupID;
        public double HQty;
        public string HBarCode;
        public string HAddr;
        public string HBatchNo;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public long HSourceItemID;
        public string HBarCodeType;
    }
}
