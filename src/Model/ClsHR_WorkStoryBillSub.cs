/*
 * Holds one detail row: the source, relation and close fields, then begin and end dates,
 * department, post, company type and name, and work, main-note and leaving-reason text.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工作经历明细
    /// </summary>
    public class ClsHR_WorkStoryBillSub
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
        /// HBDate and HEDate are strings, so the date range is neither parsed nor checked here.
        /// </summary>
        public string HBDate;
        public string HEDate;
        public string HDeptName;
        public string HPostName;
        public string HCompType;
        public string HCompName;
        public string HWorkNote;
        public string HMainNote;
        public string HLeaveReason;
    }
}
