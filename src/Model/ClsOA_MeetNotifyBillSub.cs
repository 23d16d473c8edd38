/*
 * Holds one detail row as public fields with no behavior, adding a long receiver ID and a read
 * flag to the shared source, relation and close fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 会议通知明细
    /// </summary>
    public class ClsOA_MeetNotifyBillSub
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
        public long HReceiveMan;
        /// <summary>
        /// HReadFlag is false on a new instance until a caller sets it.
        /// </summary>
        public bool HReadFlag;
    }
}
