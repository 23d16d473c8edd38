/*
 * Holds one header record for an outsourced process station bill as public mutable fields, with no
 * constructor, calculations or validation. Quantity, price, money and tax rate are independent
 * doubles, and nothing here derives HMoney from HQty and HPrice.
 */
using System;

namespace Model
{
    /// <summary>
    /// 委外工序发出表主表
    /// </summary>
    public class ClsSc_StationEntrustInBillMain
    {
        public string HBillNo;
        public string HRemark;
        public string HInnerBillNo;
        public long HSupID;
        public double HQty;
        public double HPieceQty;
        public double HPrice;
        public double HMoney;
        /// <summary>
        /// HTaxRate is a plain double with no range or scale implied by the code, so whether 13 or
        /// 0.13 is meant is decided by callers.
        /// </summary>
        public double HTaxRate;
        public long HMaterID;
        public long HProcID;
        /// <summary>
        /// The process number appears twice, as the long HProcNo and the string HOrderProcNO; the
        /// two are unrelated in code and can disagree.
        /// </summary>
        public long HProcNo;
        public string HOrderProcNO;
        public long HInterID;
        public int HBillStatus;
        public long HYear;
        public long HPeriod;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HProcPlanInterID;
        public long HProcPlanEntryID;
        public string HProcPlanBillNo;
        public long HProcExchInterID;
        public long HProcExchEntryID;
        public string HProcExchBillNo;
        public double HICMOQty;
        public double HPlanQty;
        public long HSourceID;
        public long HGroupID;
        public long HDeptID;
        public long HEmpID;
        public string HBarCode;
        public string HAddr;
        public string HBarCodeMaker;
        public string HWWWorkOrderBillNo;
        public long HWWWorkOrderInterID;
        public long HWWWorkOrderEntryID;
        public DateTime HDate;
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
        /// <summary>
        /// HStationInTime and HBarCodeMakeDate are DateTime, while HMakeDate and the other stamps
        /// above are strings.
        /// </summary>
        public DateTime HStationInTime;
        public string HReportType;
        public DateTime HBarCodeMakeDate;
        public string HSourceName;
    }
}
