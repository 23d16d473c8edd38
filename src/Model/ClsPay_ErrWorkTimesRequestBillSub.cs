namespace Model
{
    /// <summary>
    /// 异常工时申请单明细
    /// </summary>
    public class ClsPay_ErrWorkTimesRequestBillSub
    {
    }
}
