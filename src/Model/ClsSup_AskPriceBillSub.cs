/*
 * Holds one detail row as public fields without logic.
 */
using System;

namespace Model
{
    /// <summary>
    /// 询价单明细
    /// </summary>
    public class ClsSup_AskPriceBillSub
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
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        /// <summary>
        /// Unlike HEntryCloseDate, this HDate is a string, so no date parsing or validation happens
        /// in this class.
        /// </summary>
        public string HDate;
        /// <summary>
        /// HBagType, HCarryType and HAddress are free text; no set of allowed values is enforced.
        /// </summary>
        public string HBagType;
        public string HCarryType;
        public string HAddress;
    }
}
