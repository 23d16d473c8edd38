namespace Model
{
    /// <summary>
    /// 委外工序发出表明细
    /// </summary>
    public class ClsSc_StationEntrustInBillSub
    {
    }
}
