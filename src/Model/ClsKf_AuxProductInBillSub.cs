/*
 * Holds one detail row in public fields: material and unit, due and actual quantities, price and
 * money, warehouse IDs, close fields, and source, sales-order and purchase-order references.
 */
namespace Model
{
    /// <summary>
    /// 联副产品入库单明细
    /// </summary>
    public class ClsKf_AuxProductInBillSub
    {
        public long HEntryID;
        public long HMaterID;
        public long HUnitID;
        public double HQtyMust;
        public double HQty;
        public double HPrice;
        /// <summary>
        /// Nothing here computes HMoney from HQty and HPrice; with HQty 2 and HPrice 3.5, HMoney
        /// must be set to 7 by the caller for them to agree.
        /// </summary>
        public double HMoney;
        public long HWHID;
        public long HSCWHID;
        public string HCloseMan;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        /// <summary>
        /// HRelationQty is stored apart from HQty and HQtyMust, with no check between them.
        /// </summary>
        public double HRelationQty;
        public long HPOOrderInterID;
        public long HPOOrderEntryID;
        public string HPOOrderBillNo;
        public long HInterID;
    }
}
