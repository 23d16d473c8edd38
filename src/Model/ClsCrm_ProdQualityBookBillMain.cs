/*
 * Holds one product quality problem record as public fields; HMaterID and HUnitID are long IDs
 * kept next to the HMaterNumber and HUnitNumber strings, and nothing here keeps each pair in step.
 */
using System;

namespace Model
{
    /// <summary>
    /// 产品质量问题登记主表
    /// </summary>
    public class ClsCrm_ProdQualityBookBillMain
    {
        public DateTime HDate;
        public string HContext;
        public long HManager;
        public long HServiceMan;
        public long HLinkManID;
        public string HLev;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        /// <summary>
        /// HQty is a double starting at zero, and HBadReasonID is a long ID that stays zero until
        /// set.
        /// </summary>
        public double HQty;
        public long HBadReasonID;
        public string HWorkedResult;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HInterID;
        public string HMaker;
        public string HBillNo;
        public long HCusID;
        public string HExplanation;
        public string HInnerBillNo;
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
