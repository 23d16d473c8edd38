namespace Model
{
    /// <summary>
    /// 倒箱单明细
    /// </summary>
    public class ClsKF_ChangeBoxBillSub
    {
    }
}
