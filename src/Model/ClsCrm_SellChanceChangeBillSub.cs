namespace Model
{
    /// <summary>
    /// 销售机会变更明细
    /// </summary>
    public class ClsCrm_SellChanceChangeBillSub
    {
    }
}
