namespace Model
{
    /// <summary>
    /// 停工单明细
    /// </summary>
    public class ClsSc_WorkStopBillSub
    {
    }
}
