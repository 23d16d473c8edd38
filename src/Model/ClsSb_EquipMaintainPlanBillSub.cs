/*
 * Holds one maintenance plan line as public fields with no logic. Unlike the maintenance record
 * line, it has no HManagerID or HManagerNumber.
 */
using System;

namespace Model
{
    /// <summary>
    /// 设备保养计划明细
    /// </summary>
    public class ClsSb_EquipMaintainPlanBillSub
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
        public string HMaterNumber;
        /// <summary>
        /// Both amounts are double, so fractional values fit; each starts at 0.
        /// </summary>
        public double HQty;
        public double HQtyMust;
        public long HUnitID;
        public string HUnitNumber;
    }
}
