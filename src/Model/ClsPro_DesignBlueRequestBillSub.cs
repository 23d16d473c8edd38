namespace Model
{
    /// <summary>
    /// 设计图纸申请单明细
    /// </summary>
    public class ClsPro_DesignBlueRequestBillSub
    {
    }
}
