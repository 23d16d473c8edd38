namespace Model
{
    /// <summary>
    /// 联系人明细
    /// </summary>
    public class ClsCrm_LinkManBillSub
    {
    }
}
