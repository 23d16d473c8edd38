/*
 * Holds one material-mould line keyed by HInterID and HEntryID. It has a HBeginDate and HEndDate
 * range, a whole-number HMouldQty, and maker and checker stamps whose dates are DateTime values.
 */
using System;

namespace Model
{
    public class ClsGy_MateMouldInfo_Model
    {
        public long HInterID;
        public long HEntryID;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public bool HUsed;
        public long HMaterID;
        public long HRelationID;
        public long HUnitID;
        public string HType;
        public long HMouldQty;
        public string HRemark;
        public string HMaker;
        public DateTime HMakeDate;
        public string HChecker;
        public DateTime HCheckDate;
    }
}
