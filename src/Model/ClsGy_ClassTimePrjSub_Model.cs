/*
 * Holds one monthly accounting row as public fields. HSumMoney is stored, not computed from
 * HSumWorkTimes and HRate, and HOldRate is kept beside HRate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 月度核算记录
    /// </summary>
    public class ClsGy_ClassTimePrjSub_Model
    {
        public long HEntryID;
        public DateTime HMakeDate;
        public string HChecker;
        public DateTime HCheckDate;
        public long HInterID;
        public string HMaker;
        public double HSumWorkTimes;
        public double HRate;
        public double HSumMoney;
        public long HYear;
        public long HPeriod;
        public double HOldRate;
    }
}
