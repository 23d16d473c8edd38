/*
 * Carries the header of a process inspection bill as public fields with no behavior. Beyond the
 * shared bill and approval fields, it combines HICMO and HProcExch references, the check quantity
 * counts, and production attributes such as HBarCode, HLBatchNo, HRecipeID and HRoutingInterID. A
 * fresh instance holds 0, null or DateTime.MinValue in each field.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序检验单主表
    /// </summary>
    public class ClsQC_ProcessCheckBillMain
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
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HProcExchInterID;
        public long HProcExchEntryID;
        public string HProcExchBillNo;
        public long HMaterID;
        public long HProcID;
        public long HSourceID;
        public long HEmpID;
        public long HInStockQty;
        public long HCheckQty;
        public long HRightQty;
        public long HBadQty;
        public long HFirstCheckEmp;
        public string HCheckerResult;
        public string HBarCode;
        public string HLBatchNo;
        public long HCusID;
        public string HSortBillNo;
        public string HContrctBatchNo;
        public long HProdAreaID;
        public long HProdTypeID;
        public string HProdStoveNo;
        public long HRecipeID;
        /// <summary>
        /// HDiameter1 and HDiameter2 are long, so only whole numbers fit. A fractional value must
        /// be converted by the caller before it is assigned.
        /// </summary>
        public long HDiameter1;
        public long HDiameter2;
        public long HRoutingInterID;
        /// <summary>
        /// HDrawingDireID is a string, while the neighbouring ID fields are long, so it is compared
        /// and stored as text.
        /// </summary>
        public string HDrawingDireID;
        public long HPackTypeID;
    }
}
