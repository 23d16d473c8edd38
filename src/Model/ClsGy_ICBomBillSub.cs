/*
 * Holds one BOM detail line keyed by HInterID and HEntryID. It carries material, unit, warehouse
 * and process IDs, quantities, remarks and source-bill links.
 */
namespace Model
{
    /// <summary>
    /// 生产BOM明细
    /// </summary>
    public class ClsGy_ICBomBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HWhID;
        public string HRemark4;
        /// <summary>
        /// HWasteRate is a long, so it holds whole numbers only.
        /// </summary>
        public long HWasteRate;
        public long HMaterID;
        public string HRemark2;
        public long HUnitID;
        public string HRemark3;
        /// <summary>
        /// HRelQty is a float, while HQty just below it is a double.
        /// </summary>
        public float HRelQty;
        public string HRemark;
        public double HQty;
        public long HProcID;
        public string HCloseMan;
        public bool HCloseType;
        public string HChildType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
