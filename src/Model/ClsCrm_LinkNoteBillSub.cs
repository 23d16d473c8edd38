namespace Model
{
    /// <summary>
    /// 联系记录明细
    /// </summary>
    public class ClsCrm_LinkNoteBillSub
    {
    }
}
