namespace Model
{
    /// <summary>
    /// 生产计划变更申请单明细
    /// </summary>
    public class ClsSc_ICMOSortChangeBillSub
    {
    }
}
