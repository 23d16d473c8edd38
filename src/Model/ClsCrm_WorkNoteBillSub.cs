namespace Model
{
    /// <summary>
    /// 工作日志明细
    /// </summary>
    public class ClsCrm_WorkNoteBillSub
    {
    }
}
