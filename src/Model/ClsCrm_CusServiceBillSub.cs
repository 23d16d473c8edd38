namespace Model
{
    /// <summary>
    /// 服务记录单明细
    /// </summary>
    public class ClsCrm_CusServiceBillSub
    {
    }
}
