/*
 * Header record made of public fields with no behaviour. It stores many separate double charge
 * fields and an HSumMoney double but does not add them up, so HSumMoney stays whatever the caller
 * sets. It also pairs several ids with string number fields and keeps every audit timestamp as a
 * string.
 */
using System;

namespace Model
{
    /// <summary>
    /// 销售报价单主表
    /// </summary>
    public class ClsXs_SeQuotationBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HCusID;
        public string HCusNumber;
        public long HLinkManID;
        public long HCurID;
        public string HCurNumber;
        /// <summary>
        /// HExRate is double here, whereas ClsXs_SeOrderBillMain uses float; copying from that
        /// float field widens exactly, with no further loss of the stored value.
        /// </summary>
        public double HExRate;
        public long HEmpID;
        public string HEmpNumber;
        public long HMangerID;
        public string HMangerNumber;
        public long HDeptID;
        public string HDeptNumber;
        public string HExplanation;
        public string HInnerBillNo;
        public string HInnerBillNo2;
        public string HContractName;
        /// <summary>
        /// HQuotationDate is a DateTime here, but in ClsXs_SeQuotation_ccjgBillMain the same-named
        /// field is a string, so moving a value between them needs parsing or formatting.
        /// </summary>
        public DateTime HQuotationDate;
        public string HCondition;
        public string HQuotationStatus;
        public long HSellSID;
        public double HCarriage;
        public double HCommision;
        public double HSellBonus;
        public double HOtherMoney;
        public string HExportRemark1;
        public string HExportRemark2;
        public double HPackMoney;
        public double HCarryBillMoney;
        public double HTrailerMoney;
        public double HFileMoney;
        public double HORC;
        public double HSurrogateMoney;
        public double HApplyMoney;
        public double HBuildMoney;
        public double HProduceAreaCard;
        public double HExportOtherMoney;
        /// <summary>
        /// For example, HCarriage 100 and HPackMoney 50 leave HSumMoney at 0 unless code assigns
        /// 150 to it.
        /// </summary>
        public double HSumMoney;
        public string HArkModel;
        /// <summary>
        /// HArkQty is a double while HArkModel is free text.
        /// </summary>
        public double HArkQty;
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
