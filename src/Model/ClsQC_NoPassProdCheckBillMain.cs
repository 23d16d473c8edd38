/*
 * Holds header values as public fields: shared bill and approval fields, quantity and PNL counts
 * as longs, references to other bills as ID pairs plus number strings, and text results and names.
 */
using System;

namespace Model
{
    /// <summary>
    /// 不合格评审单主表
    /// </summary>
    public class ClsQC_NoPassProdCheckBillMain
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
        public long HInStockQty;
        public long HCheckQty;
        public long HRightQty;
        public long HBadQty;
        /// <summary>
        /// HPlanQty, HBadPNL and HPlanPNL are independent longs; nothing here relates HBadQty to
        /// HPlanQty or HBadPNL to HPlanPNL.
        /// </summary>
        public long HPlanQty;
        public long HBadPNL;
        public long HPlanPNL;
        public long HFirstCheckEmp;
        public string HCheckerResult;
        public string HNote;
        public long HMaterID;
        public long HWorkCenterID;
        public long HProcID;
        public long HProcExchInterID;
        public long HProcExchEntryID;
        public string HProcExchBillNo;
        /// <summary>
        /// HGroupName is stored as text with no group ID field beside it.
        /// </summary>
        public string HGroupName;
        public string HOrderProcNo;
        /// <summary>
        /// HProcExchQty is double here but long in ClsQC_FirstPieceCheckBillMain. Copying it there
        /// needs an explicit cast that truncates fractions, so 12.7 becomes 12.
        /// </summary>
        public double HProcExchQty;
    }
}
