/*
 * Holds one stock-count header as public fields, with no constructor, methods or checks, so every
 * field keeps its C# default (0, null, false or DateTime.MinValue) until a caller assigns it.
 * Among the headers in this set, it is the only one with no HBillStatus and no HCheckItemNowID,
 * HCheckItemNextID or HCheckFlowID fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 盘点单主表
    /// </summary>
    public class ClsKf_CheckStockBillMain
    {
        public long HInterID;
        public string HBillNo;
        /// <summary>
        /// HDate is a DateTime, but the maker, update, check, close and delete dates below are
        /// strings, so nothing here parses or validates them.
        /// </summary>
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HDeptID;
        public long HEmpID;
        public long HManagerID;
        public long HSupID;
        public long HSecManagerID;
        public long HWHID;
        public long HKeeperID;
        public string HExplanation;
        public bool HRedBlueFlag;
        public string HInnerBillNo;
        public long HSCWHID;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
