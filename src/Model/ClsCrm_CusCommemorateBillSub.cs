namespace Model
{
    /// <summary>
    /// 客户纪念日明细
    /// </summary>
    public class ClsCrm_CusCommemorateBillSub
    {
    }
}
