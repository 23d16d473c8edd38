/*
 * Holds one complaint disposal record as public fields with no logic; besides the shared bill
 * fields it carries material, quantity, money and source-bill fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户投诉处理单主表
    /// </summary>
    public class ClsCrm_CusAppealDisposeBillMain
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
        public string HLev;
        public long HCusID;
        public long HMaterID;
        public long HUnitID;
        public long HMangerID;
        public double HUseTime;
        public double HQty;
        public double HPrice;
        /// <summary>
        /// HMoney is stored as given; nothing here derives it from HQty and HPrice, so with HQty 2
        /// and HPrice 5 the field stays zero until a caller writes 10.
        /// </summary>
        public double HMoney;
        public string HBatchNo;
        public string HWorkedResult;
        public string HWorkedProc;
        public string HBackType;
        public string HBackReason;
        public DateTime HQCResultDate;
        /// <summary>
        /// These source fields repeat the HSourceInterID, HSourceEntryID, HSourceBillNo and
        /// HSourceBillType names used by the detail classes, and they stay zero or null when unset.
        /// </summary>
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
    }
}
