/*
 * Holds one detail row as plain public fields with only the shared source, relation-quantity,
 * relation-money and close fields, and no methods.
 */
using System;

namespace Model
{
    /// <summary>
    /// 企业新闻明细
    /// </summary>
    public class ClsOA_NewSub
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
    }
}
