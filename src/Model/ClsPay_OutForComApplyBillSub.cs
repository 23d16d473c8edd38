/*
 * Holds one detail row as public fields with no methods. A new instance has zero numbers, false
 * flags, null strings and DateTime.MinValue dates until the caller fills them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 公出申请单明细
    /// </summary>
    public class ClsPay_OutForComApplyBillSub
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
        public long HShiftsID;
        /// <summary>
        /// HBTimes and HETimes are strings here, not DateTime as in ClsPay_OverApplyBillSub, so
        /// their text format is whatever the caller stores.
        /// </summary>
        public string HBTimes;
        public string HETimes;
        public bool HRestFlag;
        public float HRestTimes;
        public float HTimes;
        public float HRelTimes;
        public string HWorkShop;
    }
}
