/*
 * Holds one record as public fields. System supplies DateTime for HDate, which defaults to
 * DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 资源能力设置
    /// </summary>
    public class ClsGy_PlanShifts_Model
    {
        public long HSourceID;
        public DateTime HDate;
        public long HShiftsID;
        /// <summary>
        /// HOverTimes is a float with about seven significant digits.
        /// </summary>
        public float HOverTimes;
        public string HRemark;
        public long HItemID;
    }
}
