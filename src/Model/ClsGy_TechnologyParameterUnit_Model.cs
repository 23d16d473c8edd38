/*
 * Extends ClsGy_Base_Model with public fields of its own; HMakeTime is DateTime, so an unset value
 * reads as DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工艺参数单位设置
    /// </summary>
    public class ClsGy_TechnologyParameterUnit_Model : ClsGy_Base_Model
    {
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public string HMakeEmp;
        public DateTime HMakeTime;
    }
}
