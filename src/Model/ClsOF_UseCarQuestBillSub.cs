namespace Model
{
    /// <summary>
    /// 用车申请单明细
    /// </summary>
    public class ClsOF_UseCarQuestBillSub
    {
    }
}
