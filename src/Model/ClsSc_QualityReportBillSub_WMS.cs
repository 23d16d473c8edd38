/*
 * Holds a flat record of report type, reason, barcode, source and relation fields as public
 * mutable fields. It has no quantity field and keeps both a bad-reason id and a waster-reason id.
 */
using System;

namespace Model
{
    public class ClsSc_QualityReportBillSub_WMS
    {
        public long HQualityReportEntryID;
        public long HReportType;
        public long HBadReasonID;
        public long HWasterReasonID;
        public string HBarCode;
        public string HAddr;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public long HRelationInterID;
        public long HRelationEntryID;
        public string HRelationBillNo;
        public long HInterID;
        public string HBillType;
        public string HMaker;
        public DateTime HMakeDate;
    }
}
