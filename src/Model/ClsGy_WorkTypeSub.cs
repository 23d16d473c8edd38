/*
 * Pairs two long ID fields; nothing here checks that either one refers to an existing record.
 */
namespace Model
{
    /// <summary>
    /// 产线中心关联表明细
    /// </summary>
    public class ClsGy_WorkTypeSub
    {
        public long HWorkTypeID;
        public long HWorkCenterID;
    }
}
