/*
 * Holds one row of ids, a date span and audit fields as public fields; HStd is a long rather than
 * a bool, so any integer is accepted.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工艺参数对应表资料
    /// </summary>
    public class ClsGy_TechParamByProc_Model
    {
        public long HTechParamID;
        public long HProcID;
        public long HTechParamUnitID;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public long HDeptID;
        public long HStd;
        public bool HStopflag;
        public string HRemark;
        public string HMaker;
        public DateTime HMakeDate;
        public string HChecker;
        public DateTime HCheckDate;
        public long HEntryID;
        public long HInterID;
    }
}
