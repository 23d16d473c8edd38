/*
 * Holds one detail row in public fields: process and center IDs with their number and name
 * strings, a process number, time and quantity values, and time-unit fields.
 */
namespace Model
{
    /// <summary>
    /// 工艺路线明细
    /// </summary>
    public class ClsK3_RoutingBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HProcID;
        public string HProcNumber;
        public string HProcName;
        public long HCenterID;
        public string HCenterNumber;
        public string HCenterName;
        public int HProcNo;
        public int HUnitTime;
        /// <summary>
        /// HWorkQty is float while HUnitTime is int; HTimeUnit, HTimeUnitNumber and HTimeUnitName
        /// sit side by side with no consistency check.
        /// </summary>
        public float HWorkQty;
        public string HRemark;
        public int HTimeUnit;
        public string HTimeUnitNumber;
        public string HTimeUnitName;
    }
}
