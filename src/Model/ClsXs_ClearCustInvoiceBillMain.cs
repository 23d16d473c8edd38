/*
 * Holds one header record as public fields with no behaviour. Beyond the common status and audit
 * fields it stores shipping and document text, almost all as strings. HDate and HDate2 are its
 * only DateTime values.
 */
using System;

namespace Model
{
    /// <summary>
    /// 清关发票主表
    /// </summary>
    public class ClsXs_ClearCustInvoiceBillMain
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
        public string HTO;
        public string HCommercialInvoiceNo;
        public DateTime HDate2;
        public string HPortOfLoad;
        public string HPortOfDischarge;
        /// <summary>
        /// HETD and HDateOfIssue are strings, not DateTime, so no date format is checked.
        /// </summary>
        public string HETD;
        public string HLCNo;
        public string HDateOfIssue;
        public string HFOBPort;
        public string HVesselName;
        public string HContainerNo;
        public string HBLNo;
        /// <summary>
        /// HTotal, HGrossWeight and HMeasurement are strings too, so any sum or comparison needs
        /// parsing first. Non-numeric text is kept as it is.
        /// </summary>
        public string HTotal;
        public string HContainer;
        public string HGrossWeight;
        public string HMeasurement;
        public string HShipMark;
    }
}
