/*
 * Holds a staging copy of a BOM header. Next to each material and unit ID, it also keeps the
 * readable material number, name and model and the unit name. It adds HDataInStatus and the same
 * name-and-date stamp pairs as the main header.
 */
using System;

namespace Model
{
    public class ClsGy_ICBomBillMain_Tmp
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public string HBomNumber;
        public string HDataInStatus;
        public string HVersion;
        public long HParentID;
        public long HMaterID;
        public string HMaterNumber;
        public string HMaterName;
        public string HMaterModel;
        public long HUnitID;
        public string HUnitName;
        public long HUnitGroupID;
        /// <summary>
        /// HQty and HYield are both doubles here, whereas the main header uses a float for its
        /// rate.
        /// </summary>
        public double HQty;
        public double HYield;
        public long HMaterGroupID;
        public string HChartNumber;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
