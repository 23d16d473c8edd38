namespace Pub_Control
{
    /// <summary>
    /// Query-condition dialog of the source-bill lists: the same dialog as
    /// frmBillQueryCondition_Base.
    /// </summary>
    public class frm_S_BillQueryCondition_Base : frmBillQueryCondition_Base
    {
    }
}
