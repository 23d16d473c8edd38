/*
 * Holds one payables note detail row as public fields: source bill links and close state, plus an
 * endorse date and endorser. An unset HEndorseDate holds DateTime.MinValue, not null.
 */
using System;

namespace Model
{
    /// <summary>
    /// 应付票据明细
    /// </summary>
    public class ClsYF_PayMentShouldBillSub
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
        public DateTime HEndorseDate;
        public string HEndorser;
    }
}
