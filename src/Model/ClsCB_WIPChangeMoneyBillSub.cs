/*
 * Holds one CB_WIPChangeMoneyBill detail row, tying HCostObjID and HMaterID to a quantity, price
 * and money. HMoney is stored as set rather than computed from HQty and HPrice.
 */
namespace Model
{
    /// <summary>
    /// CB_WIPChangeMoneyBill明细
    /// </summary>
    public class ClsCB_WIPChangeMoneyBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HCostObjID;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public string HBatchNo;
        public string HRemark;
        public string HCloseMan;
        public bool HCloseType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
