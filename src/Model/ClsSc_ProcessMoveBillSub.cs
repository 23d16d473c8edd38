namespace Model
{
    /// <summary>
    /// 工序移转单明细
    /// </summary>
    public class ClsSc_ProcessMoveBillSub
    {
    }
}
