/*
 * Holds one market information detail row made only of the common entry fields, listed with
 * HSourceBillType ahead of HSourceInterID; the order changes nothing for field access.
 */
using System;

namespace Model
{
    /// <summary>
    /// 市场情报明细
    /// </summary>
    public class ClsCrm_MarketInfoBillSub
    {
        public long HInterID;
        public long HEntryID;
        public string HSourceBillType;
        public long HSourceInterID;
        public string HSourceBillNo;
        public long HSourceEntryID;
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
    }
}
