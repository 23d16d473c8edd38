/*
 * Holds one cost-allocation type as public fields, adding an HAverageRemark string to the shared
 * base-data block. HMakeTime is DateTime.MinValue until set.
 */
using System;

namespace Model
{
    /// <summary>
    /// 成本分配类型设置
    /// </summary>
    public class ClsGy_CostAverageType_Model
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
        public string HAverageRemark;
        public long HItemID;
        public DateTime HMakeTime;
    }
}
