/*
 * Holds one header of an outsourced process station bill as public mutable fields with no
 * behaviour. It carries two price and money pairs, HPrice/HMoney and HPrice_BHS/HMoney_BHS, plus
 * HTaxRate, but none of them is computed from another here.
 */
using System;

namespace Model
{
    /// <summary>
    /// 委外工序接收主表
    /// </summary>
    public class ClsSc_StationEntrustOutBillMain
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
        public string HInnerBillNo;
        public long HProcNo;
        public long HMainSourceInterID;
        public string HMainSourceBillNo;
        /// <summary>
        /// HBadPNL, HBadCount and HWasterQty are separate doubles, with no check that they sum to
        /// HQty or stay below it.
        /// </summary>
        public double HBadPNL;
        public long HSupID;
        public double HTaxRate;
        public double HQty;
        public double HPieceQty;
        public double HBadCount;
        public double HWasterQty;
        public double HPrice;
        public double HMoney;
        public double HPrice_BHS;
        public double HMoney_BHS;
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
        public double HICMOQty;
        public double HPlanQty;
        public double HPlanPieceQty;
        /// <summary>
        /// Together with HDate, HStationOutTime and HBarCodeMakeDate are the only DateTime fields;
        /// when unset they read as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime HStationOutTime;
        public long HSourceID;
        public long HGroupID;
        public long HDeptID;
        public long HEmpID;
        /// <summary>
        /// HReportType is a string here but a long in the quality report detail.
        /// </summary>
        public string HReportType;
        public string HBarCode;
        public string HAddr;
        public string HBarCodeMaker;
        public DateTime HBarCodeMakeDate;
        public string HSourceName;
        /// <summary>
        /// HOrderProcNO is a string, while HProcNo above is a long; nothing links the two.
        /// </summary>
        public string HOrderProcNO;
        public string HWWWorkOrderBillNo;
        public long HWWWorkOrderInterID;
        public long HWWWorkOrderEntryID;
    }
}
