/*
 * One row of four fields; HSNo is a long and HUnionFlag starts false.
 */
namespace Model
{
    /// <summary>
    /// 工作中心下属资源明细
    /// </summary>
    public class ClsGy_WorkCenterSourceBillSub
    {
        public long HCenterID;
        public long HSourceID;
        public long HSNo;
        public bool HUnionFlag;
    }
}
