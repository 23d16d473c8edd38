/*
 * Holds one record in public fields; HUseFlag is a string, HSPFlag a bool and HMakeTime a
 * DateTime, so each needs its own handling.
 */
using System;

namespace Model
{
    /// <summary>
    /// 虚仓仓库设置
    /// </summary>
    public class ClsGy_VirtualWarehouse_Model
    {
        public string HNumber;
        public string HName;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public string HHelpCode;
        public string HUseFlag;
        public string HMakeEmp;
        public long HEmpID;
        public string HAddress;
        public string HPhone;
        public bool HSPFlag;
        /// <summary>
        /// HVirtualSPGroupID matches the field name on ClsGy_VirtualStockPlace_Model, but no link
        /// between them is enforced here.
        /// </summary>
        public long HVirtualSPGroupID;
        public long HItemID;
        public DateTime HMakeTime;
    }
}
