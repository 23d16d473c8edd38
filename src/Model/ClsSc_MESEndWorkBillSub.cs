namespace Model
{
    /// <summary>
    /// 完工单明细
    /// </summary>
    public class ClsSc_MESEndWorkBillSub
    {
    }
}
