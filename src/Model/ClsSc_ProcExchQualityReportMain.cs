/*
 * Groups the values of one quality report header as public mutable fields with no logic or
 * cross-field checks. Unset longs and ints read 0, strings null and HDate DateTime.MinValue until
 * a caller assigns them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序流转卡质量汇报单主表
    /// </summary>
    public class ClsSc_ProcExchQualityReportMain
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
        /// <summary>
        /// The HProcExch and HProcExchReport groups each hold two long fields and a bill-number
        /// string; nothing here keeps the three in step.
        /// </summary>
        public long HProcExchInterID;
        public long HProcExchEntryID;
        public string HProcExchBillNo;
        public long HProcExchReportInterID;
        public long HProcExchReportEntryID;
        public string HProcExchReportBillNo;
        public long HDeptID;
        /// <summary>
        /// Each ID field sits beside a string Number field; neither is filled from the other here.
        /// </summary>
        public string HDeptNumber;
        public long HMaterID;
        public string HMaterNumber;
        public string HBatchNo;
        public long HUnitID;
        public string HUnitNumber;
        public double HPlanQty;
        public double HInStockQty;
        /// <summary>
        /// HBadCount is a double here, so it can hold fractional values such as 2.5.
        /// </summary>
        public double HBadCount;
        /// <summary>
        /// HSumTimes is a float, keeping about seven significant digits, while the quantity fields
        /// above are double.
        /// </summary>
        public float HSumTimes;
        public string HExplanation;
        public string HInnerBillNo;
    }
}
