/*
 * Holds one detail row as public fields with no logic. HInterID and HEntryID are plain longs that
 * nothing here assigns or checks, so their uniqueness rests with the caller.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具维修单明细
    /// </summary>
    public class ClsSb_EquipRepairWorkBillSub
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
        public string HRepairExplanation;
        public long HRepairID;
        public long HEmpID;
    }
}
