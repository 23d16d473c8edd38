namespace Model
{
    /// <summary>
    /// 市场活动明细
    /// </summary>
    public class ClsCrm_CampaignBillSub
    {
    }
}
