/*
 * Holds one complaint disposal detail row as public fields; HCanRepair is a bool defaulting to
 * false, so a row whose flag was never set reads as false.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户投诉处理单明细
    /// </summary>
    public class ClsCrm_CusAppealDisposeBillSub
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
        /// <summary>
        /// HQCResultID and HQCResultID2 are separate long fields, each zero until assigned.
        /// </summary>
        public long HQCResultID;
        public long HQCResultID2;
        public long HDisposeWayID;
        public string HReasonNote;
        public bool HCanRepair;
        public double HQty;
    }
}
