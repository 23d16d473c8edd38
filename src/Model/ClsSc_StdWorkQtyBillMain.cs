/*
 * Holds one header record with cycle, output and standard quantity figures plus the usual bill,
 * status and audit fields, all public and mutable.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具产能表主表
    /// </summary>
    public class ClsSc_StdWorkQtyBillMain
    {
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HICMOInterID;
        public string HICMOBillNo;
        /// <summary>
        /// HCycle, HOutput and HStdQty are float rather than double. HStdQty is stored, not
        /// computed from the other two, so callers keep the three consistent.
        /// </summary>
        public float HCycle;
        public float HOutput;
        public float HStdQty;
        public long HSourceID;
        public long HGroupID;
        public long HMaterID;
        public long HInterID;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public int HBillStatus;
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
