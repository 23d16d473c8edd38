namespace Model
{
    /// <summary>
    /// 立项申请单明细
    /// </summary>
    public class ClsPro_ProjectRequestBillSub
    {
    }
}
