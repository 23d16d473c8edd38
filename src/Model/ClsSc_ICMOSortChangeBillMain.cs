/*
 * Header record that holds HOldQty and HChangeQty as separate doubles. Nothing here derives one
 * from the other or applies HChangeType, and the record itself holds no resulting total. HDate and
 * HSortDate are DateTime, while the audit stamps are strings, and the check-flow IDs start at 0.
 */
using System;

namespace Model
{
    /// <summary>
    /// 生产计划变更申请单主表
    /// </summary>
    public class ClsSc_ICMOSortChangeBillMain
    {
        public long HSourceID;
        public long HMaterID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSplitNO;
        public string HChangeType;
        public double HOldQty;
        public double HChangeQty;
        public DateTime HDate;
        public string HRemark;
        public long HInterID;
        public string HBillNo;
        public long HYear;
        public long HPeriod;
        public DateTime HSortDate;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
    }
}
