namespace Model
{
    /// <summary>
    /// 开工单明细
    /// </summary>
    public class ClsSc_MESBeginWorkBillSub
    {
    }
}
