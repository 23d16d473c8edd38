/*
 * Holds one record as public fields with no methods. System supplies DateTime for the two range
 * fields. HMakeDate and HCheckDate are strings instead.
 */
using System;

namespace Model
{
    public class ClsGy_ProcPrice_Model
    {
        public long HMaterID;
        public long HProcID;
        public long HSourceID;
        /// <summary>
        /// HBeginDate and HEndDate are independent. No code here keeps HBeginDate on or before
        /// HEndDate.
        /// </summary>
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public bool HCostFlag;
        public bool HFlowFlag;
        public bool HPayFlag;
        public long HDeptID;
        /// <summary>
        /// HPrice is a double, while HFixPrice, HBadPrice and HWasterPrice are floats with less
        /// precision.
        /// </summary>
        public double HPrice;
        public bool HStopflag;
        public string HRemark;
        public string HMaker;
        public string HMakeDate;
        public string HChecker;
        public string HCheckDate;
        public float HFixPrice;
        public float HBadPrice;
        public float HWasterPrice;
    }
}
