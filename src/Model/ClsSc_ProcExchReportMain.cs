/*
 * Carries the header of a report bill as public fields only, and a fresh instance has zeros, nulls
 * and DateTime.MinValue for HDate until a caller sets them. HDate is a DateTime, but the make,
 * update, back, check, close and delete dates are plain strings with no enforced format, so
 * ordering two of them as strings compares characters, not instants.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序流转卡汇报单主表
    /// </summary>
    public class ClsSc_ProcExchReportMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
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
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HDeptID;
        public string HDeptNumber;
        public long HGroupID;
        public string HGroupNumber;
        public long HMaterID;
        public string HMaterNumber;
        public string HBatchNo;
        public long HUnitID;
        public string HUnitNumber;
        public double HPlanQty;
        public double HInStockQty;
        /// <summary>
        /// HSumTimes is float while HPlanQty and HInStockQty are double, so assigning a double
        /// total into it needs an explicit cast.
        /// </summary>
        public float HSumTimes;
        public string HExplanation;
        public string HInnerBillNo;
        public long HMainSourceInterID;
        public long HMainSourceEntryID;
        public string HMainSourceBillNo;
    }
}
