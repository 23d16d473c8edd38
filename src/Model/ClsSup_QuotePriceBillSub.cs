/*
 * Holds one detail row as public fields with no logic; every amount is stored, and none is
 * computed here.
 */
using System;

namespace Model
{
    /// <summary>
    /// 供应商报价单明细
    /// </summary>
    public class ClsSup_QuotePriceBillSub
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
        public double HPrice;
        public double HMoney;
        /// <summary>
        /// HTaxRate is a float while the amounts are doubles; a float multiplied by a double gives
        /// a double, so such results fit these fields without a cast.
        /// </summary>
        public float HTaxRate;
        public double HTaxMoney;
        public double HlineTotal;
        public double HlineTotalBB;
        public string HDate;
        public double HTaxPrice;
        public string HBagType;
        public string HCarryType;
        public string HAddress;
    }
}
