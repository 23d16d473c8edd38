/*
 * Holds one repair request line as public fields. It carries HRepairID with the free-text
 * HRepairExplanation and a line-level HMangerID.
 */
using System;

namespace Model
{
    /// <summary>
    /// 设备请修单明细
    /// </summary>
    public class ClsSb_EquipRepairRequestBillSub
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
        public long HRepairID;
        public string HRepairExplanation;
        public long HMangerID;
    }
}
