/*
 * Holds one stock-count line as public fields with no logic. HInterID has the same name and type
 * as the header's HInterID, and HEntryID sits beside it for the line.
 */
namespace Model
{
    /// <summary>
    /// 盘点单明细
    /// </summary>
    public class ClsKf_CheckStockBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HPropertyID;
        public long HUnitID;
        public long HSecUnitID;
        /// <summary>
        /// HSecUnitRate is a double here, while every other line class in this set that has this
        /// field declares it as float.
        /// </summary>
        public double HSecUnitRate;
        public long HWHID;
        public long HSCWHID;
        public string HRemark;
        /// <summary>
        /// HQty, HQtyMust, HPrice and HMoney are independent doubles, and nothing here derives
        /// HMoney from HQty and HPrice, so changing one leaves the others as they were.
        /// </summary>
        public double HQty;
        public double HQtyMust;
        public double HPrice;
        public double HMoney;
        public string HCloseMan;
        public bool HCloseType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        public string HPOOrderBillNo;
        public long HPOOrderInterID;
        public long HPOOrderEntryID;
        public double HRelationQty;
    }
}
