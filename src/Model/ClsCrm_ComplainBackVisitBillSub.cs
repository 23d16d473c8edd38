/*
 * Holds one return-visit detail row as public fields; HEntryCloseDate is a DateTime, so it reads
 * as DateTime.MinValue until assigned, while HCloseMan stays null.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户回访记录单明细
    /// </summary>
    public class ClsCrm_ComplainBackVisitBillSub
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
