/*
 * Holds one customer file detail row with only the common entry fields; unlike the clue detail
 * row, it has no HCloseMan or HEntryCloseDate field.
 */
namespace Model
{
    /// <summary>
    /// 客户档案明细
    /// </summary>
    public class ClsCrm_CustomerFileSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public bool HCloseType;
        public string HRemark;
    }
}
