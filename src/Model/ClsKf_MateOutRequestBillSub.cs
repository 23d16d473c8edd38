/*
 * Holds one line record as public fields with no logic. It is a smaller layout than the other line
 * classes, with no HQtyMust, secondary unit, location or batch fields. It adds its own HDate and
 * the HICMOInterID, HICMOEntryID and HICMOBillNo references.
 */
using System;

namespace Model
{
    /// <summary>
    /// 生产领料单明细
    /// </summary>
    public class ClsKf_MateOutRequestBillSub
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
        /// <summary>
        /// A non-nullable DateTime, so an unset HEntryCloseDate reads as DateTime.MinValue.
        /// </summary>
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public long HWHID;
        /// <summary>
        /// This line has its own non-nullable HDate, separate from the header's HDate, and nothing
        /// here keeps the two equal.
        /// </summary>
        public DateTime HDate;
        public long HPOOrderInterID;
        public long HPOOrderEntryID;
        public string HPOOrderBillNo;
        /// <summary>
        /// HICMOInterID, HICMOEntryID and HICMOBillNo appear only in this line class, and they
        /// default to 0, 0 and null.
        /// </summary>
        public long HICMOInterID;
        public long HICMOEntryID;
        public string HICMOBillNo;
    }
}
