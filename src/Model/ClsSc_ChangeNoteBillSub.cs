namespace Model
{
    /// <summary>
    /// 变更记录单明细
    /// </summary>
    public class ClsSc_ChangeNoteBillSub
    {
    }
}
