/*
 * Holds one repair cost record as public fields; its rows live in the separate _Mater and _Pay
 * classes, and nothing here links them beyond the shared HInterID field name.
 */
using System;

namespace Model
{
    /// <summary>
    /// 维修项目主表
    /// </summary>
    public class ClsCrm_ProductCostRepairBillMain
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
        public long HDeptID;
        public long HEmpID;
        public long HMaterID;
        public long HUnitID;
        public string HBatchNo;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        /// <summary>
        /// HStdMoney, HMaterMoney and HPayMoney are separate doubles, and none is summed from rows
        /// here, so material rows of 30 and 20 reach HMaterMoney as 50 only if a caller stores it.
        /// </summary>
        public double HStdMoney;
        public double HMaterMoney;
        public double HPayMoney;
        public string HExplanation;
        public string HInnerBillNo;
    }
}
