/*
 * Holds one row with begin and end quantities and dates as public fields; nothing here checks that
 * an end value is not below its begin value.
 */
using System;

namespace Model
{
    public class ClsGy_SalePresentRate_Model
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HRelationID;
        public long HUnitID;
        public float HBeginQty;
        public float HEndQty;
        public float HPresentQty;
        public string HType;
        public float HPresentRate;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public bool HUsed;
        public string HRemark;
        public string HMaker;
        public DateTime HMakeDate;
        public string HChecker;
        public DateTime HCheckDate;
    }
}
