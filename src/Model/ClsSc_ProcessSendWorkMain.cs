/*
 * Holds one header record of a process dispatch bill as a flat set of public, mutable fields, with
 * no constructor, validation or behaviour. Every unset field keeps the C# default: 0 for numbers,
 * null for strings, false for bools and DateTime.MinValue for dates. Callers therefore cannot tell
 * an unassigned value from a real zero or an empty date.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序派工单主表
    /// </summary>
    public class ClsSc_ProcessSendWorkMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        /// <summary>
        /// HDate and the two plan dates are DateTime, while the maker, checker, closer and similar
        /// stamps below are plain strings, so their format is whatever the caller stores.
        /// </summary>
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public long HICMOInterID;
        public string HICMOBillNo;
        public string HProcPlanBillNo;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public string HBatchNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        public long HProcID;
        public string HProcNumber;
        public long HDeptID;
        public string HDeptNumber;
        public long HGroupID;
        public string HGroupNumber;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public long HRoutingInterID;
        public double HPlanQty;
        public string HExplanation;
        public string HRemark;
        public string HInnerBillNo;
        public string HBacker;
        public string HBackDate;
        public string HChecker;
        public string HCheckDate;
        public string HMaker;
        public string HMakeDate;
        public string HUpDater;
        public string HUpDateDate;
        public string HCloseMan;
        public string HCloseDate;
        public bool HCloseType;
        public string HDeleteMan;
        public string HDeleteDate;
    }
}
