/*
 * Holds one complaint judgment detail row as public fields; it matches the disposal detail row
 * except that it lacks HQCResultID, HQCResultID2, HDisposeWayID, HCanRepair and HQty.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户投诉判定单明细
    /// </summary>
    public class ClsCrm_CusAppealResultBillSub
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
        public long HBadReasonID;
        public long HDeptID;
        public long HGroupID;
        public string HReasonNote;
    }
}
