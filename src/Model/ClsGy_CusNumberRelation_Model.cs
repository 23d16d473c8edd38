/*
 * Holds one customer code mapping line keyed by HInterID and HEntryID. Its validity range is
 * stored as DateTime values, while the maker and checker dates are strings.
 */
using System;

namespace Model
{
    public class ClsGy_CusNumberRelation_Model
    {
        public long HInterID;
        public long HEntryID;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public string HRemark;
        public string HMaker;
        public string HMakeDate;
        public bool HUsed;
        public long HCusID;
        public long HMaterID;
        public string HCusRelationNumber;
        public string HCusRelationName;
        public long HBarCodeCheckTypeID;
        public string HChecker;
        public string HCheckDate;
    }
}
