namespace Model
{
    /// <summary>
    /// 计划单价单明细
    /// </summary>
    public class ClsSc_PlanPriceBillSub
    {
    }
}
