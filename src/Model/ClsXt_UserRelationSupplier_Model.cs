/*
 * Holds a user ID alongside supplier, material, process and department IDs as public fields, plus
 * a price, begin and end dates, flags and string audit stamps.
 */
using System;

namespace Model
{
    public class ClsXt_UserRelationSupplier_Model
    {
        public long HMaterID;
        public long HProcID;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public bool HCostFlag;
        public long HDeptID;
        public double HPrice;
        public bool HStopflag;
        public string HRemark;
        public string HMaker;
        public string HMakeDate;
        public long HUserID;
        public long HSupID;
        public string HChecker;
        public string HCheckDate;
    }
}
