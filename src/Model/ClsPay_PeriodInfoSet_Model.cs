/*
 * Holds one settings record for a year and period as public fields; HYear and HPeriod are separate
 * longs with no range check, so any values can be stored.
 */
namespace Model
{
    /// <summary>
    /// 月度信息设置
    /// </summary>
    public class ClsPay_PeriodInfoSet_Model
    {
        public bool HStopflag;
        public string HRemark;
        public long HYear;
        public long HPeriod;
        public float HWorkTimes;
        public float HOverWorkTimes;
        public float HBasePay;
        public long HItemID;
    }
}
