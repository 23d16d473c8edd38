/*
 * Holds one detail row: the source, relation and close fields, then begin and end dates and
 * school, speciality, post and other text, all as strings.
 */
using System;

namespace Model
{
    /// <summary>
    /// 学历记录明细
    /// </summary>
    public class ClsHR_LearnHistoryBillSub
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
        /// HBDate and HEDate are strings, so nothing here checks that the begin date precedes the
        /// end date.
        /// </summary>
        public string HBDate;
        public string HEDate;
        public string HSchool;
        public string HSpeciality;
        public string HPost;
        public string HBearPalm;
        public string HLetter;
    }
}
