/*
 * Holds one detail row in public fields with no logic. It matches the Maintain detail class except
 * that it has no HManagerID, so a field-by-field copy from that class leaves that one value
 * behind.
 */
using System;

namespace Model
{
    /// <summary>
    /// 检具保养计划表明细
    /// </summary>
    public class ClsSc_CheckToolsMaintainPlanBillSub
    {
        public long HInterID;
        public long HEntryID;
        public string HBillNo_bak;
        public string HCloseMan;
        public DateTime HEntryCloseDate;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public long HMaterID;
        public long HUnitID;
        public double HQtyMust;
        public double HQty;
    }
}
