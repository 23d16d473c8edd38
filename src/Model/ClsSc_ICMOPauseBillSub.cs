namespace Model
{
    /// <summary>
    /// 任务挂起记录表明细
    /// </summary>
    public class ClsSc_ICMOPauseBillSub
    {
    }
}
