/*
 * Field-only record holding two parallel link triples, HSource and HRelation, each an InterID,
 * EntryID and BillNo. HMakeDate here is a DateTime rather than a string, so an unset stamp reads
 * as DateTime.MinValue.
 */
using System;

namespace Model
{
    public class ClsSc_ICMOBillQualityStatus_Tmp
    {
        public long HReportEntryID;
        public long HSourceID;
        public long HReportType;
        public long HBadReasonID;
        public long HWasterReasonID;
        public string HBarCode;
        public string HAddr;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public string HSplitNO;
        public long HRelationInterID;
        public long HRelationEntryID;
        public string HRelationBillNo;
        public long HInterID;
        public string HBillType;
        public string HMaker;
        public DateTime HMakeDate;
    }
}
