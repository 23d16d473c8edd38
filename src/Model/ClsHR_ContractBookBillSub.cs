/*
 * Holds one detail row of public fields: source-bill references, relation quantity and money,
 * close fields, then contract text fields. Contract begin and end dates are strings, so nothing
 * here parses or compares them; HEntryCloseDate alone is a DateTime.
 */
using System;

namespace Model
{
    /// <summary>
    /// 合同记录明细
    /// </summary>
    public class ClsHR_ContractBookBillSub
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
        public string HContractNo;
        public string HContractComp;
        public string HContractType;
        public string HBookDate;
        public string HContractBDate;
        public string HContractEDate;
        public string HIsEnd;
        public string HMsgUser;
        public string HMsgTime;
        public string HMsgFlag;
        public string HMsgEndFlag;
    }
}
