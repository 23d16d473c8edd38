/*
 * Holds one line with an item ID, money, a type string, a remark and HInterID as plain fields.
 */
namespace Model
{
    /// <summary>
    /// 补扣明细明细
    /// </summary>
    public class ClsPay_OtherMoneySub
    {
        public long HItemID;
        public double HMoney;
        public string HType;
        public string HRemark;
        public long HInterID;
    }
}
