namespace Model
{
    /// <summary>
    /// 生产计划排程明细
    /// </summary>
    public class ClsSc_ICMOSortBill_GroupSub
    {
        public long HEmpID;
    }
}
