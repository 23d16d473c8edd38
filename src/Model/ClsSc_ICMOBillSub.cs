namespace Model
{
    /// <summary>
    /// 生产任务单明细
    /// </summary>
    public class ClsSc_ICMOBillSub
    {
    }
}
