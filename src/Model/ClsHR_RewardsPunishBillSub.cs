/*
 * Holds one detail row: the source, relation and close fields, then item number, type and date
 * text, a pay month and an amount.
 */
using System;

namespace Model
{
    /// <summary>
    /// 奖罚记录明细
    /// </summary>
    public class ClsHR_RewardsPunishBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
        public string HItemNo;
        public string HItemType;
        public string HItemDate;
        /// <summary>
        /// HPayMonth is a long with no range check, so any value, including 0 or 13, can be stored.
        /// </summary>
        public long HPayMonth;
        /// <summary>
        /// HMoney is a float with about seven significant digits: 123456.78 is stored as
        /// 123456.78125.
        /// </summary>
        public float HMoney;
    }
}
