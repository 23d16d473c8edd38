/*
 * Six-field record pairing HICMOInterID with HICMOBillNo and HSplitNO, with no behaviour or
 * validation.
 */
namespace Model
{
    /// <summary>
    /// 生产计划排程主表
    /// </summary>
    public class ClsSc_ICMOSortBill_GroupMain
    {
        public long HICMOInterID;
        public string HSplitNO;
        public long HSourceID;
        public long HGroupID;
        public string HICMOBillNo;
        public long HMaterID;
    }
}
