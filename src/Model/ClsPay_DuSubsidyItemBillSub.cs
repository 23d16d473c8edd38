/*
 * Holds one detail row with the common source and close fields, then employee and
 * HDuSubsidyItemID, with quantity, price and money as doubles.
 */
using System;

namespace Model
{
    /// <summary>
    /// 扣补项目费用单明细
    /// </summary>
    public class ClsPay_DuSubsidyItemBillSub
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
        public long HDuSubsidyItemID;
        public double HQty;
        public double HPrice;
        /// <summary>
        /// HMoney is stored, not computed. With HQty 3 and HPrice 2.5 it stays 0 until a caller
        /// writes 7.5.
        /// </summary>
        public double HMoney;
    }
}
