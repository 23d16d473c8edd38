/*
 * Holds one detail row with the common source and close fields, then employee, begin and end
 * DateTimes, a rest flag, rest time, time and actual time.
 */
using System;

namespace Model
{
    /// <summary>
    /// 请假申请单明细
    /// </summary>
    public class ClsPay_OutApplyBillSub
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
        public DateTime HBTimes;
        public DateTime HETimes;
        public bool HRestFlag;
        /// <summary>
        /// HRestTimes, HTimes and HRelTimes are float and are not derived here from HBTimes and
        /// HETimes.
        /// </summary>
        public float HRestTimes;
        public float HTimes;
        public float HRelTimes;
    }
}
