/*
 * Holds one item row in public fields with no logic. HMaintainItemID is a long, while
 * HMaintainItem, HMaintainPart and HClaim are free strings, and nothing here keeps the ID and the
 * text in agreement.
 */
using System;

namespace Model
{
    public class ClsSc_CheckToolsMaintainBillSub_Item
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
        public long HMaintainItemID;
        public string HMaintainItem;
        public string HMaintainPart;
        public string HClaim;
        public long HManagerID;
    }
}
