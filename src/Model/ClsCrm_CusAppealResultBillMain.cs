/*
 * Holds one complaint judgment record as public fields with no methods; it combines the shared
 * bill fields with material, quantity, money and source-bill fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户投诉判定单主表
    /// </summary>
    public class ClsCrm_CusAppealResultBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
        /// <summary>
        /// The three staff IDs HManagerID, HArtEmpID and HEmpID are separate long fields, each zero
        /// until set.
        /// </summary>
        public long HManagerID;
        public long HArtEmpID;
        public long HEmpID;
        public double HUseTime;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public string HLev;
        public string HWorkedProc;
        public string HBatchNo;
        public string HWorkedResult;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        /// <summary>
        /// HRelationQty and HRelationMoney sit on this main class as well as on the detail classes,
        /// as doubles starting at zero; no code here keeps them in step with HQty or HMoney.
        /// </summary>
        public double HRelationQty;
        public double HRelationMoney;
    }
}
