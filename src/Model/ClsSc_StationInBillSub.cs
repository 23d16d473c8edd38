namespace Model
{
    /// <summary>
    /// 进站记录表明细
    /// </summary>
    public class ClsSc_StationInBillSub
    {
    }
}
