/*
 * Holds one row of ids, a begin and end date and audit fields; HMakeDate and HCheckDate are
 * DateTime here, not strings.
 */
using System;

namespace Model
{
    public class ClsGy_SourceShift_Model
    {
        public long HSourceID;
        public long HWorkShiftID;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public bool HStopflag;
        public string HRemark;
        public string HMaker;
        public DateTime HMakeDate;
        public string HChecker;
        public DateTime HCheckDate;
    }
}
