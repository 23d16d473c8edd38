/*
 * Holds one header record as public fields with no behaviour. On top of the shared status and
 * audit block, it repeats the shipping text fields of ClsXs_CustomsInvoiceBillMain, from HShpper
 * to HShipMark and HDate2.
 */
using System;

namespace Model
{
    /// <summary>
    /// 报关箱单主表
    /// </summary>
    public class ClsXs_CustomsPackBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        /// <summary>
        /// HBillStatus is an int that defaults to 0. HCheckItemNowID, HCheckItemNextID and
        /// HCheckFlowID are longs that nothing here keeps consistent with it.
        /// </summary>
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
        public string HShpper;
        public string HConsignee;
        public string HPortOfLoad;
        public string HPortOfDischarge;
        public string HInvoiceNo;
        public string HBLNO;
        public string HETD;
        public string HLCNO;
        /// <summary>
        /// HTearmsPayment keeps its spelling, which matches the invoice header but not
        /// HTermsOfPayment in ClsXs_CustomsSplitPackBillMain.
        /// </summary>
        public string HTearmsPayment;
        public string HShipMark;
        public DateTime HDate2;
    }
}
