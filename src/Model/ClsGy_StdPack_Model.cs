/*
 * Holds one row with DateTime begin and end dates but string HMakeDate and HCheckDate, so the
 * audit dates are formatted by whatever code sets them.
 */
using System;

namespace Model
{
    public class ClsGy_StdPack_Model
    {
        public long HInterID;
        public long HEntryID;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public string HRemark;
        public string HMaker;
        public string HMakeDate;
        public bool HUsed;
        public long HMaterID;
        public long HAuxPropID;
        public string HPackType;
        /// <summary>
        /// HMinPack is a double with no check, so 0 or a negative value can be stored.
        /// </summary>
        public double HMinPack;
        public long HWHID;
        public long HSPID;
        public string HChecker;
        public string HCheckDate;
    }
}
