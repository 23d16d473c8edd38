/*
 * Holds just an HInterID and an HBillNo as public fields, with no logic.
 */
namespace Model
{
    /// <summary>
    /// 领料申请单设置
    /// </summary>
    public class ClsKf_MateOutRequestBill_Model
    {
        public long HInterID;
        public string HBillNo;
    }
}
