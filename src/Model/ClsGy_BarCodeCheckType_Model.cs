/*
 * Holds one barcode check-method record as public fields. HUseFlag is a string rather than a bool,
 * and HMakeTime defaults to DateTime.MinValue when unset.
 */
using System;

namespace Model
{
    /// <summary>
    /// 条码验证方式设置
    /// </summary>
    public class ClsGy_BarCodeCheckType_Model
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
        public string HUseFlag;
        public long HItemID;
        public DateTime HMakeTime;
        public string HMakeEmp;
    }
}
