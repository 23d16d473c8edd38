namespace Model
{
    /// <summary>
    /// 工作计划明细
    /// </summary>
    public class ClsCrm_WorkPlanBillSub
    {
    }
}
