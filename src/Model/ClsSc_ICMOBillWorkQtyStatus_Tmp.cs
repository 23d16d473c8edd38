/*
 * Record that pairs a whole-number HPieceQty (long) with a fractional HQty (double), plus HSource
 * and HRelation link fields. Neither count is computed from the other, so keeping them consistent
 * falls to callers.
 */
using System;

namespace Model
{
    public class ClsSc_ICMOBillWorkQtyStatus_Tmp
    {
        public long HSourceID;
        public long HReportType;
        public long HPieceQty;
        public double HQty;
        public string HBarCode;
        public string HAddr;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSplitNO;
        public string HSourceBillType;
        public long HRelationInterID;
        public long HRelationEntryID;
        public string HRelationBillNo;
        public long HReportEntryID;
        public long HInterID;
        public string HBillType;
        public string HMaker;
        public DateTime HMakeDate;
    }
}
