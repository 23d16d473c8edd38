/*
 * Holds one detail row in public fields with no logic. The three life values are float with about
 * seven significant digits, so 16777217 reads back as 16777216, and nothing relates HNewLeaveLife
 * to HLeaveLife or HDesignLife.
 */
using System;

namespace Model
{
    /// <summary>
    /// 检具寿命调整单明细
    /// </summary>
    public class ClsSc_CheckToolsLifeChangeBillSub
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
        public long HCheckToolsID;
        public long HUnitID;
        public float HDesignLife;
        public float HLeaveLife;
        public float HNewLeaveLife;
    }
}
