namespace Model
{
    /// <summary>
    /// 客户信用额度申请单明细
    /// </summary>
    public class ClsCg_SupStatusChangeBillSub
    {
    }
}
