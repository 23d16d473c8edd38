using System;

namespace DBUtility
{
    /// <summary>
    /// 单据表头的公共字段
    /// </summary>
    public class ClsXt_BaseBillMain
    {
        public long HYear;
        public long HPeriod;
        public long HInterID;
        public string HBillType = "";
        public string HBillSubType = "";
        public string HBillNo = "";
        public DateTime HDate;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark = "";
        public string HBackDate = "";
        public string HBacker = "";
        public string HCheckDate = "";
        public string HChecker = "";
        public string HMaker = "";
        public string HMakeDate = "";
        public string HUpDateDate = "";
        public string HUpDater = "";
        public string HCloseDate = "";
        public string HCloseMan = "";
        public bool HCloseType;
        public string HDeleteDate = "";
        public string HDeleteMan = "";
        public string HMainSourceBillType = "";
    }
}
