/*
 * Carries the header of a shipping advice as public fields only, mixing bill workflow stamps with
 * shipment details such as ports, vessel and container. Nothing here checks or converts any value.
 */
using System;

namespace Model
{
    /// <summary>
    /// 装船通知单主表
    /// </summary>
    public class ClsXs_ShippingAdviceBillMain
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
        /// <summary>
        /// Unset DateTime fields such as HDate2 and HDateOfShipMent hold DateTime.MinValue rather
        /// than null, so callers cannot tell an empty date from that value.
        /// </summary>
        public DateTime HDate2;
        public string HLCNo;
        public string HDateOfIssue;
        public string HContainerNo;
        public string HMarineNoteNo;
        public string HSPECofGoods;
        public string HDeliveryOfTerms;
        /// <summary>
        /// Weight, unit price and total amount are kept as text, so no arithmetic or numeric check
        /// applies and HTotalAmount need not match anything.
        /// </summary>
        public string HTotalWeight;
        public string HUnitPrice;
        public string HTotalAmount;
        public string HPortOfLoad;
        public DateTime HDateOfShipMent;
        public string HPortOfDischarge;
        public string HVesselName;
        public string HBillOfLading;
        public string HSealNo;
    }
}
