using System;

namespace DBUtility
{
    /// <summary>
    /// 单据表体的公共字段
    /// </summary>
    public class ClsXt_BaseBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType = "";
        public string HSourceBillNo = "";
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan = "";
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark = "";
    }
}
