/*
 * Holds one campaign detail row as public fields with no behavior. HInterID and HEntryID are plain
 * values, and nothing here ties the row to a header object.
 */
using System;

namespace Model
{
    /// <summary>
    /// 营销活动明细
    /// </summary>
    public class ClsCrm_SellCampaignBillSub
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
        public long HCusID;
        public long HEmpID;
        public string HNote;
    }
}
