namespace Model
{
    /// <summary>
    /// 产品质量问题登记明细
    /// </summary>
    public class ClsCrm_ProdQualityBookBillSub
    {
    }
}
