namespace Model
{
    /// <summary>
    /// 物品放行单明细
    /// </summary>
    public class ClsOF_GoodsPassBillSub
    {
    }
}
