/*
 * Holds the header of a rework process card as public fields only. It carries HPlanQty and HQty as
 * separate doubles that both start at zero, and the class keeps no relation between them. Besides
 * the shared audit and status fields, it holds HSupID, HWorkShopID, HBatchNo and the three
 * HWWOrder fields, none of them checked here.
 */
using System;

namespace Model
{
    /// <summary>
    /// 返工工序流转卡主表
    /// </summary>
    public class ClsSc_ProcessExchangeBackBillMain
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
        /// <summary>
        /// Audit dates such as HBackDate and HCheckDate are strings, so an unset one is null rather
        /// than DateTime.MinValue like HDate.
        /// </summary>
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
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public double HPlanQty;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public string HExplanation;
        public string HInnerBillNo;
        public long HSupID;
        public long HWorkShopID;
        public string HBatchNo;
        public double HQty;
    }
}
