/*
 * Holds one detail row with the common source and close fields, then begin and end dates and
 * times, a note, an employee name and three message strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// 来客接待明细
    /// </summary>
    public class ClsOF_VisitorPlanBillSub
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
        /// Date and time are separate strings, so combining HBDate with HBTime, or HEDate with
        /// HETime, needs a parse.
        /// </summary>
        public string HBDate;
        public string HBTime;
        public string HEDate;
        public string HETime;
        public string HNote;
        public string HEmpName;
        public string HMsgUser;
        public string HMsgTime;
        public string HMsgEndFlag;
    }
}
