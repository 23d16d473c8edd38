/*
 * Holds one detail line of a quality report bill as public fields only. It mixes long ids, a
 * double quantity and two DateTime stamps, and nothing here checks any of them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 质量汇报单明细
    /// </summary>
    public class ClsSc_QualityReportBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HMaterID;
        public long HUnitID;
        public long HEmpID;
        public long HSourceID;
        public double HQty;
        public string HBarCode;
        public long HBadReasonID;
        public long HICMOInterID;
        public long HICMOEntryID;
        public string HICMOBillNo;
        /// <summary>
        /// HReportType is a long here but a string in the station bill headers, so values moved
        /// between them need an explicit conversion.
        /// </summary>
        public long HReportType;
        public string HAddr;
        public string HMaker;
        public DateTime HMakeDate;
    }
}
