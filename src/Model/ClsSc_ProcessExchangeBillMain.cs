/*
 * Holds the header of a process card as public fields with no logic, covering quantities, plan
 * dates, material, batch and source references that callers set and read directly. A new instance
 * has zero IDs, null strings, HBLFlag false and DateTime.MinValue dates. HSupID here is long while
 * ClsSc_ProcessExchangeBillSub.HSupID is int, so copying it down needs a cast, and in an unchecked
 * context 2147483648 becomes -2147483648.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序流转卡主表
    /// </summary>
    public class ClsSc_ProcessExchangeBillMain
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
        public long HWWOrderInterID;
        public long HWWOrderEntryID;
        public string HWWOrderBillNo;
        public long HICMOInterID;
        public string HICMOBillNo;
        public string HBatchNo;
        /// <summary>
        /// HMaterID2 is a separate long beside HMaterID, and the class never keeps the two equal.
        /// </summary>
        public long HMaterID2;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public double HPlanQty;
        public double HQty;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public string HExplanation;
        public string HInnerBillNo;
        public long HSupID;
        public long HWorkShopID;
        public string HWorkTypeNum;
        public string HworkYypeName;
        public long HMainMaterID;
        public long HKeyMaterID;
        public string HOrderProcNO;
        public string HMateOutBatchNo;
        public bool HBLFlag;
        public long HEquipMentID;
        public string HProjectNum;
        /// <summary>
        /// HPrevMainSourceInterID and HMainSourceInterID are independent fields, and nothing here
        /// copies one into the other.
        /// </summary>
        public long HPrevMainSourceInterID;
        public string HMainSourceBillNo;
        public string HMainSourceBillType;
        public long HMainSourceInterID;
        public long HMainSourceEntryID;
    }
}
