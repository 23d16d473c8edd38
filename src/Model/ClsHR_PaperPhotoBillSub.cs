/*
 * Holds one detail row: the source, relation and close fields, then paper type, number, name,
 * issue and validity dates, status, post and department text, and four message fields. Every field
 * after HRemark is a string.
 */
using System;

namespace Model
{
    /// <summary>
    /// 证照记录明细
    /// </summary>
    public class ClsHR_PaperPhotoBillSub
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
        public string HPaperType;
        public string HPaperNo;
        public string HPaperName;
        public string HSend;
        /// <summary>
        /// The paper dates are strings, so nothing here parses them or compares begin and end.
        /// </summary>
        public string HPaperDate;
        public string HBDate;
        public string HEDate;
        public string HPaperStatus;
        public string HPost;
        public string HDept;
        public string HMsgUser;
        public string HMsgTime;
        /// <summary>
        /// HMsgFlag and HMsgEndFlag are strings, not bools, so no fixed set of values is enforced
        /// here.
        /// </summary>
        public string HMsgFlag;
        public string HMsgEndFlag;
    }
}
