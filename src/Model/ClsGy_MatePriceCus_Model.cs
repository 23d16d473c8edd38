/*
 * Holds one price line for a material and unit, set over a float quantity band from HBeginQty to
 * HEndQty and a date range. The price is a double with a currency ID, and every date field is a
 * DateTime.
 */
using System;

namespace Model
{
    public class ClsGy_MatePriceCus_Model
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HRelationID;
        public long HUnitID;
        public float HBeginQty;
        public float HEndQty;
        public long HCurID;
        public string HType;
        public double HPrice;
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
