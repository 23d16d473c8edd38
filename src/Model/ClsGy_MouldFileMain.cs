/*
 * Holds one header record as public fields with no logic. System supplies DateTime for HDate. The
 * remaining date-like fields, such as HOutComDate, are strings that start as null and are never
 * parsed here. The numeric fields mix long counts with float lives and quantities.
 */
using System;

namespace Model
{
    /// <summary>
    /// Has no constructor, so every field starts at its type's default until the caller assigns it.
    /// </summary>
    public class ClsGy_MouldFileMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
        public string HMouldNo;
        public string HName;
        public string HModel;
        public string HModel2;
        public string HDiameter;
        public string HSubjoin;
        public string HSubjoin2;
        public string HPICNo;
        public string HWorkMaterModel;
        public long HMaterID;
        public string HMaterNumber;
        /// <summary>
        /// HMouldType is a long here, not a string or enum, so any long value is accepted.
        /// </summary>
        public long HMouldType;
        public long HUnitID;
        public string HOutComDate;
        public string HOutComNo;
        public long HDeptID;
        public long HSupID;
        public string HSupNumber;
        /// <summary>
        /// HPrintQty is a long and starts at 0.
        /// </summary>
        public long HPrintQty;
        public string HMouldStatus;
        public long HWhID;
        public long HRoutingID;
        public long HBomID;
        public string HVersion;
        public long HSPGroupID;
        public long HSPID;
        /// <summary>
        /// HDesignLife, HUseLife and HLeaveLife are independent floats. No code here derives
        /// HLeaveLife from the other two.
        /// </summary>
        public float HDesignLife;
        public float HUseLife;
        public float HLeaveLife;
        /// <summary>
        /// HProdQty is a float, so not every whole number above 16,777,216 is representable. For
        /// example, 16777217 is stored as 16777216.
        /// </summary>
        public float HProdQty;
        public float HProdWeight;
        public string HInitModel;
        public string HBarCode;
    }
}
