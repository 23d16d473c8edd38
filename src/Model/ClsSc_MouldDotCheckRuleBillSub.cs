/*
 * Holds one detail row with a check item id, item and part text, claim and manager id as public
 * fields and no methods.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具点检规程单明细
    /// </summary>
    public class ClsSc_MouldDotCheckRuleBillSub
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
        /// Carries both an id and the text for the check item; nothing here keeps the two in step.
        /// </summary>
        public long HDotCheckItemID;
        public string HDotCheckItem;
        public string HDotCheckPart;
        public string HClaim;
        public long HManagerID;
    }
}
