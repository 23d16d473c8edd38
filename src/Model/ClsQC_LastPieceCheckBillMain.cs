/*
 * Holds header values as public fields: shared bill and approval fields, quantity counts, three
 * ID-and-result pairs for checkers or departments, and many reference IDs. Nothing here computes
 * or checks any value.
 */
using System;

namespace Model
{
    /// <summary>
    /// 产品入库检验单主表
    /// </summary>
    public class ClsQC_LastPieceCheckBillMain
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
        public long HSourceID;
        public long HICMOInterID;
        public string HICMOBillNo;
        /// <summary>
        /// HInStockQty, HCheckQty, HRightQty and HBadQty are independent longs. For example,
        /// HCheckQty 100 with HRightQty 95 does not set HBadQty to 5; the caller must do that.
        /// </summary>
        public long HInStockQty;
        public long HCheckQty;
        public long HRightQty;
        public long HBadQty;
        public long HMaterID;
        public long HFirstCheckEmp;
        public string HCheckerResult;
        public long HCheckDept;
        public string HCheckDeptResult;
        /// <summary>
        /// HCheckDept2 and HCheckDeptResult2 repeat the HCheckDept pair as a second slot, and each
        /// ID sits next to its string result.
        /// </summary>
        public long HCheckDept2;
        public string HCheckDeptResult2;
        public string HBarCode;
        public string HStoveBatchNo;
        public long HCusID;
        public string HSortBillNo;
        public string HContrctBatchNo;
        public long HProdAreaID;
        public long HProdTypeID;
        public long HRoutingInterID;
        /// <summary>
        /// HDrawingDireID is a string, although its name ends in ID like the long fields around it,
        /// so it cannot be assigned from a long without conversion.
        /// </summary>
        public string HDrawingDireID;
        public long HPackTypeID;
    }
}
