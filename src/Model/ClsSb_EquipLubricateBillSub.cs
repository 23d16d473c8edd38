/*
 * Holds one lubrication line as public fields. It pairs HMaterID with HMaterNumber, HUnitID with
 * HUnitNumber and HManagerID with HManagerNumber, and has free-text HLubricatePart and HClaim.
 */
using System;

namespace Model
{
    /// <summary>
    /// 设备润滑记录明细
    /// </summary>
    public class ClsSb_EquipLubricateBillSub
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
        /// <summary>
        /// Each ID and its number are stored independently, so a writer that changes one must
        /// change the other.
        /// </summary>
        public long HMaterID;
        public string HMaterNumber;
        public string HLubricatePart;
        public string HClaim;
        public long HUnitID;
        public string HUnitNumber;
        public long HManagerID;
        public string HManagerNumber;
    }
}
