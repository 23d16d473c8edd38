/*
 * Carries the header of an incoming-material inspection bill as public fields without behavior. It
 * repeats the outbound header's fields with HSupID where that one has HCusID, and adds four
 * strings at the end: HSteelStoveNo, HSteelCompReport, HAspect and HSize.
 */
using System;

namespace Model
{
    /// <summary>
    /// 来料检验单主表
    /// </summary>
    public class ClsQC_POStockInCheckBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public int HBillStatus;
        public string HBillType;
        public string HBillSubType;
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
        public long HSupID;
        public long HMaterID;
        /// <summary>
        /// HInStockQty, HCheckQty, HRightQty and HBadQty are long, so only whole numbers can be
        /// stored. Each starts at 0, which cannot be told apart from an explicit zero.
        /// </summary>
        public long HInStockQty;
        public long HCheckQty;
        public long HRightQty;
        public long HBadQty;
        public long HFirstCheckEmp;
        public string HCheckerResult;
        public string HSteelStoveNo;
        public string HSteelCompReport;
        public string HAspect;
        public string HSize;
    }
}
