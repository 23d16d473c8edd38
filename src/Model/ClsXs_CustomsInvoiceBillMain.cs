/*
 * Holds one header record as public fields with no behaviour. Unlike most headers here, it has no
 * HBillType, HBillStatus, check-flow or HCloseType fields, and it begins with HInterID and
 * HBillNo.
 */
using System;

namespace Model
{
    /// <summary>
    /// 报关发票主表
    /// </summary>
    public class ClsXs_CustomsInvoiceBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HShpper;
        public string HConsignee;
        public string HPortOfLoad;
        public string HPortOfDischarge;
        public string HInvoiceNo;
        /// <summary>
        /// HETD is a string, so no date format is checked. HDate and HDate2 are the only DateTime
        /// fields.
        /// </summary>
        public string HETD;
        public string HLCNO;
        public string HBLNO;
        public string HTearmsPayment;
        public string HShipMark;
        public DateTime HDate2;
        public string HRemark;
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
