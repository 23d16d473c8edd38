/*
 * Holds a record header with a plan number and id, a mould id and string begin and end dates as
 * public fields with no methods; its fields match ClsSc_MouldDotCheckBillMain one for one.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具保养记录表主表
    /// </summary>
    public class ClsSc_MouldMaintainBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public int HBillStatus;
        public string HBillType;
        public string HBillSubType;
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
        /// <summary>
        /// HPlanNo and HPlanInterID are independent fields, set separately.
        /// </summary>
        public string HPlanNo;
        public long HPlanInterID;
        public long HMouldID;
        /// <summary>
        /// Dates stored as strings carry whatever format the writer used; nothing here parses them.
        /// </summary>
        public string HBeginDate;
        public string HEndDate;
        public string HInnerBillNo;
        public string HExplanation;
    }
}
