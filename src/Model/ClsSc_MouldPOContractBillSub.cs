namespace Model
{
    /// <summary>
    /// 模具采购合同明细
    /// </summary>
    public class ClsSc_MouldPOContractBillSub
    {
    }
}
