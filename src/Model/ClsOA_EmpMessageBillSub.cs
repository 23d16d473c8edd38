namespace Model
{
    /// <summary>
    /// 个人消息明细
    /// </summary>
    public class ClsOA_EmpMessageBillSub
    {
    }
}
