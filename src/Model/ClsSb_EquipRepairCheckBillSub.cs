/*
 * Holds one repair acceptance line as public fields. It carries HRepairCheckID with the free-text
 * HRepairCheckContent and a line-level HManagerID, with no HBillNo_bak field.
 */
using System;

namespace Model
{
    /// <summary>
    /// 设备维修验收单明细
    /// </summary>
    public class ClsSb_EquipRepairCheckBillSub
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
        public long HRepairCheckID;
        public string HRepairCheckContent;
        public long HManagerID;
    }
}
