/*
 * Header record with the begin-work record's bill links and barcode fields, but holding a stop
 * period in HStopBeginWorkTime and HStopEndWorkTime plus a text HStopReason. It has no methods, so
 * nothing keeps the two times in order.
 */
using System;

namespace Model
{
    /// <summary>
    /// 停工单主表
    /// </summary>
    public class ClsSc_MESStopWorkBillMain
    {
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public int HBillStatus;
        public string HRemark;
        public long HPrintQty;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HProcPlanInterID;
        public long HProcPlanEntryID;
        public string HProcPlanBillNo;
        public long HProcExchInterID;
        public long HProcExchEntryID;
        public string HProcExchBillNo;
        public long HMaterID;
        public long HProcID;
        /// <summary>
        /// HICMOQty and HPlanQty are whole-number long fields, as on the begin-work and end-work
        /// records.
        /// </summary>
        public long HICMOQty;
        public long HPlanQty;
        /// <summary>
        /// Both stop times are non-nullable DateTime. If only the begin is set, the end stays
        /// DateTime.MinValue, and end minus begin gives a negative TimeSpan.
        /// </summary>
        public DateTime HStopBeginWorkTime;
        public DateTime HStopEndWorkTime;
        public long HSourceID;
        public long HGroupID;
        public long HDeptID;
        public long HEmpID;
        public string HStopReason;
        public string HReportType;
        public string HBarCode;
        public string HAddr;
        public string HBarCodeMaker;
        public DateTime HBarCodeMakeDate;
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
