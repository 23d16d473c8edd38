namespace Model
{
    /// <summary>
    /// 工伤记录单明细
    /// </summary>
    public class ClsOF_WorkInjuryBillSub
    {
    }
}
