/*
 * Holds one detail row as public fields with its own DateTime HDate, a long HSendStatus, and
 * sender and description strings next to the shared source and close fields; nothing limits
 * HSendStatus to a set of values.
 */
using System;

namespace Model
{
    /// <summary>
    /// 异常反馈单明细
    /// </summary>
    public class ClsOA_ErrMsgBackBillSub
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
        public DateTime HDate;
        public long HSendStatus;
        public string HSendMan;
        public string HDescription;
    }
}
