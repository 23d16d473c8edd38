/*
 * Holds one competitor record as public fields without logic; HPrice is a double starting at zero,
 * and only HDate is a DateTime, the other dates being strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// Unlike the clue and return-visit main classes, this one has no HBillStatus, HBillType or
    /// HCloseType field, so no status or close flag is carried here.
    /// </summary>
    public class ClsCrm_CounterWorkerBillMain
    {
        public DateTime HDate;
        public string HComName;
        public string HManager;
        public double HPrice;
        public string HAbility;
        public string HProduct;
        public string HAdvantage;
        public string HInferior;
        public string HPolicy;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HInterID;
        public string HBillNo;
        public string HExplanation;
        public string HInnerBillNo;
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
