/*
 * Holds one detail row in public fields with no logic. HQty, HPrice and HMoney are independent
 * doubles, so nothing here keeps HMoney equal to HQty times HPrice.
 */
using System;

namespace Model
{
    public class ClsSc_CheckToolsStockBillSub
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
        public long HPropertyID;
        public long HSecUnitID;
        /// <summary>
        /// HSecUnitRate and the three life fields are float with about seven significant digits, so
        /// 16777217 reads back as 16777216.
        /// </summary>
        public float HSecUnitRate;
        public long HUnitID;
        public string HBatchNo;
        public double HQtyMust;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public float HDesignLife;
        public float HLeaveLife;
        public float HUseLife;
        public long HWHID;
        public long HSCWHID;
        public long HSPID;
        public long HSCSPID;
        public long HSPGroupID;
        /// <summary>
        /// HBackFlag is a string, not a bool, so any text is kept and no values are defined here.
        /// </summary>
        public string HBackFlag;
    }
}
