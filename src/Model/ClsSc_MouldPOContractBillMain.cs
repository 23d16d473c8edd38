/*
 * Holds the header of a mould purchase contract as public fields with no methods: contract and
 * supplier data, one mould's number, name, models, quantity, price and design life, plus
 * main-source fields and the usual status and audit fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具采购合同主表
    /// </summary>
    public class ClsSc_MouldPOContractBillMain
    {
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public string HContractName;
        public long HDeptID;
        public long HEmpID;
        public long HSupID;
        public long HCurID;
        /// <summary>
        /// HPlanEndDate is a DateTime, while the back, check, update, close and delete dates lower
        /// down are strings.
        /// </summary>
        public DateTime HPlanEndDate;
        public string HAnalyse;
        public string HKeyAolve;
        public string HPlanResult;
        public string HAdvice;
        public string HMouldNo;
        public string HName;
        public string HModel;
        public string HModel2;
        /// <summary>
        /// HQty, HPrice and HMoney are independent doubles; nothing in the class keeps HMoney equal
        /// to HQty times HPrice.
        /// </summary>
        public double HQty;
        public double HPrice;
        public double HDesignLife;
        public string HExplanation;
        public string HInnerBillNo;
        public long HInterID;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HBackRemark;
        public string HMaker;
        public string HMakeDate;
        /// <summary>
        /// The four main-source fields default to null for strings and 0 for ids when unset.
        /// </summary>
        public string HMainSourceBillType;
        public long HMainSourceInterID;
        public long HMainSourceEntryID;
        public string HMainSourceBillNo;
        public long HPrintQty;
        public double HMoney;
        public string HBillType;
        public string HBillSubType;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
