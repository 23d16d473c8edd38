/*
 * Holds one spot-check plan line as public fields with no logic. Its fields match the spot-check
 * record line, including HDotCheckItem, HDotCheckPart, HClaim and the paired HManagerID and
 * HManagerNumber.
 */
using System;

namespace Model
{
    /// <summary>
    /// 设备点检计划明细
    /// </summary>
    public class ClsSb_EquipDotCheckPlanBillSub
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
        public string HDotCheckItem;
        public string HDotCheckPart;
        public string HClaim;
        public long HManagerID;
        public string HManagerNumber;
    }
}
