/*
 * Holds one cost item record as plain public fields, with the account referenced only by
 * HAccountID and the cost type and object kept as unchecked strings; HMakeTime starts at
 * DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 成本项目设置
    /// </summary>
    public class ClsGy_CostItem_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HAccountID;
        public string HCostType;
        public string HCostObj;
        public long HItemID;
        public DateTime HMakeTime;
    }
}
