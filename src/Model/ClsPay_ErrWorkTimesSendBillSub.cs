/*
 * Holds one detail row with the common source and close fields, then employee and work type IDs,
 * pay money, times, actual times, actual pay and a begin and end DateTime.
 */
using System;

namespace Model
{
    /// <summary>
    /// 异常工时派工单明细
    /// </summary>
    public class ClsPay_ErrWorkTimesSendBillSub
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
        public long HWorkTypeID;
        /// <summary>
        /// Pay and time values are double here, unlike the float HPayMoney and HRelPay on
        /// ClsPay_ErrWorkTimesRequestBillMain.
        /// </summary>
        public double HPayMoney;
        public double HTimes;
        public double HRelTimes;
        public double HRelPay;
        public DateTime HBTimes;
        public DateTime HETimes;
    }
}
