namespace Model
{
    /// <summary>
    /// 项目验收单明细
    /// </summary>
    public class ClsPro_ProjectCheckBillSub
    {
    }
}
