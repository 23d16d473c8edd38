namespace Model
{
    /// <summary>
    /// 模具产能表明细
    /// </summary>
    public class ClsSc_StdWorkQtyBillSub
    {
    }
}
