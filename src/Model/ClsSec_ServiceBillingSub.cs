/*
 * Holds one detail row as public fields with no logic; it matches ClsSec_ServiceBalBillSub except
 * that it has no HRebate field.
 */
using System;

namespace Model
{
    /// <summary>
    /// 服务开票明细
    /// </summary>
    public class ClsSec_ServiceBillingSub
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
        public double HQtyMust;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public string HBarCode;
        /// <summary>
        /// HRelMoney is stored independently of HMoney, and with no HRebate field here, nothing in
        /// this class relates the two.
        /// </summary>
        public double HRelMoney;
        public string HBatchNo;
    }
}
