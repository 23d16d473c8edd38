/*
 * Stores one gauge-file header as public fields only: identity and bill fields, material, unit,
 * supplier, warehouse and life figures, then audit fields. No member computes or checks anything,
 * so relations between the numbers are left to callers.
 */
using System;

namespace Model
{
    public class ClsGy_CheckToolsFileMain
    {
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public int HBillStatus;
        public string HRemark;
        public string HCheckToolsNumber;
        public string HCheckToolsNo;
        public string HName;
        public string HModel;
        public string HModel2;
        public string HBarCode;
        public string HSubjoin;
        public string HSubjoin2;
        public string HSubjoin3;
        public string HPICNo;
        public long HMaterID;
        public string HMaterNumber;
        public long HCheckToolsType;
        public long HUnitID;
        public long HSecUnitID;
        /// <summary>
        /// HSecUnitRate is a float, which gives roughly seven significant digits, so a rate such as
        /// 0.3333333 cannot hold more precision.
        /// </summary>
        public float HSecUnitRate;
        public DateTime HInComDate;
        public DateTime HOutComDate;
        public string HOutComNo;
        public long HDeptID;
        public string HBatchNo;
        public long HSupID;
        public string HSupNumber;
        public long HPrintQty;
        public string HCheckToolsStatus;
        public long HWhID;
        public string HVersion;
        public long HSPGroupID;
        public long HSPID;
        /// <summary>
        /// Life figures mix types: HDesignLife is a float, HUseLife a double and HLeaveLife a long.
        /// Assigning a computed value such as 10.5 to HLeaveLife needs an explicit cast, which
        /// truncates it to 10.
        /// </summary>
        public float HDesignLife;
        public double HUseLife;
        public long HLeaveLife;
        public float HProdQty;
        public float HProdWeight;
        public long HInterID;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HBillType;
        public string HBillSubType;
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
