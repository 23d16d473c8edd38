/*
 * Holds one detail row of float pay amounts and work time, and every value is whatever the caller
 * assigns.
 */
using System;

namespace Model
{
    /// <summary>
    /// 日工资单明细
    /// </summary>
    public class ClsPay_PayMentDayBillSub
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
        public long HEmpID;
        public string HEmpName;
        public string HEmpType;
        public long HPostID;
        public float HPiecePay;
        public float HTimesPay;
        public float HWorkTimes;
        public float HPayTotal;
        /// <summary>
        /// HAvghourPay is a separately stored float, not computed here from HPayTotal and
        /// HWorkTimes. If a caller divides those two, an HWorkTimes of 0 gives infinity or NaN in
        /// float arithmetic rather than an exception.
        /// </summary>
        public float HAvghourPay;
    }
}
