/*
 * Holds one detail row in public fields, with start and end kept as DateTime values that nothing
 * here compares.
 */
using System;

namespace Model
{
    /// <summary>
    /// 班次表明细
    /// </summary>
    public class ClsGy_WorkShiftSub
    {
        public long HEntryID;
        public int HSno;
        /// <summary>
        /// An unset DateTime field keeps default(DateTime), which is DateTime.MinValue, not null.
        /// </summary>
        public DateTime HStartDate;
        public DateTime HEndDate;
        public bool HOverDay;
        public long HInterID;
    }
}
