/*
 * Holds one detail row with the common source, relation and close fields, plus a bar code, card
 * code, booking and exit DateTimes and an exit flag, all as plain values.
 */
using System;

namespace Model
{
    /// <summary>
    /// 来客登记单明细
    /// </summary>
    public class ClsOF_VisitorBookBillSub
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
        public string HBarCode;
        public string HCardCode;
        public DateTime HBookTime;
        public DateTime HOutTime;
        /// <summary>
        /// HOutFlag is a string, not a bool, so its accepted values are only what callers write.
        /// </summary>
        public string HOutFlag;
    }
}
