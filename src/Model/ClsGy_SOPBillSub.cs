/*
 * One detail row with ids as long and HProcNo as int, so a long sequence value must be cast down.
 */
namespace Model
{
    /// <summary>
    /// 作业指导书明细
    /// </summary>
    public class ClsGy_SOPBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HProcID;
        public long HCenterID;
        public int HProcNo;
        public long HWorkStationID;
        public string HRemark;
    }
}
