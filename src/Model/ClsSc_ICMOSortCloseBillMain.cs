/*
 * Header record of public fields only, with a DateTime HDate and string stamps for making,
 * updating, checking, closing and deleting. A new instance leaves those strings null and the long
 * IDs at 0.
 */
using System;

namespace Model
{
    /// <summary>
    /// 日计划结案主表
    /// </summary>
    public class ClsSc_ICMOSortCloseBillMain
    {
        public string HBillNo;
        public long HDeptID;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public string HUpDater;
        public string HUpDateDate;
        public string HBillType;
        public long HSourceID;
        public string HMaker;
        public string HMakeDate;
        public long HInterID;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
