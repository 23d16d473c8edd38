namespace Model
{
    /// <summary>
    /// 出车申请表明细
    /// </summary>
    public class ClsPay_CarOutApplyBillSub
    {
    }
}
