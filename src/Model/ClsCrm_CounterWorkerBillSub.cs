namespace Model
{
    /// <summary>
    /// 竞争对手明细
    /// </summary>
    public class ClsCrm_CounterWorkerBillSub
    {
    }
}
