/*
 * Holds one detail row as plain public fields, with no methods or checks. Its fields match
 * ClsSup_SupplyRequtBillSub in name and type.
 */
namespace Model
{
    /// <summary>
    /// 供应商档案明细
    /// </summary>
    public class ClsSup_SupplyFileSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan;
        public bool HCloseType;
        public string HRemark;
    }
}
