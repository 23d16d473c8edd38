/*
 * Holds one detail row with the common source and close fields. It adds material, property and
 * unit IDs with a secondary unit and rate, ICMO number, ID and status, planned begin and end
 * dates, planned quantity, HQty, HBackQty and routing links.
 */
using System;

namespace Model
{
    /// <summary>
    /// 月度任务单汇总表明细
    /// </summary>
    public class ClsPay_MonthICMOStockSumBillSub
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
        public long HPropertyID;
        public long HSecUnitID;
        /// <summary>
        /// HSecUnitRate is float while the quantities are double, and nothing here converts HQty to
        /// the secondary unit with it.
        /// </summary>
        public float HSecUnitRate;
        public long HUnitID;
        public string HICMOBillNo;
        public long HICMOInterID;
        public string HICMOStatus;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public double HPlanQty;
        public double HQty;
        public double HBackQty;
        public long HRoutingInterID;
        public string HRoutingBillNo;
    }
}
