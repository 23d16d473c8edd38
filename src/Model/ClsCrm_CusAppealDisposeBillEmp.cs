/*
 * Holds one entry row for a complaint disposal bill as public fields, including HCheckSubMan,
 * HBackSubMan and their notes and dates; HCheckSubDate and HBackSubDate are DateTime and read as
 * DateTime.MinValue until set.
 */
using System;

namespace Model
{
    public class ClsCrm_CusAppealDisposeBillEmp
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
        public string HNeedCheckSubMan;
        public string HCheckSubMan;
        public DateTime HCheckSubDate;
        public string HCheckSubNote;
        public string HBackSubMan;
        public DateTime HBackSubDate;
        public string HBackSubNote;
    }
}
