/*
 * Holds one barcode record as public fields: barcode text, batch, material, unit, quantity and
 * source-bill references, all stored as given. HQty is a double with no sign or range check.
 */
namespace Model
{
    /// <summary>
    /// 条码档案设置
    /// </summary>
    public class ClsGy_BarCodeBill_WMS_Model
    {
        public string HBarCode;
        public string HBarCodeType;
        public string HBatchNo;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public long HSupID;
        public long HGroupID;
        public string HRemark;
        public string HSourceBillNo;
        public string HSourceBillType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HMTONo;
        public long HItemID;
    }
}
