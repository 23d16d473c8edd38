using System;

namespace Model
{
    /// <summary>
    /// 费用单明细记录主表
    /// </summary>
    public class CB_ItemMoneyBill_TmpMain
    {
        public long HRoomID;
        public long HItMoneyID;
        public DateTime HDate;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public double HWaster;
        public double HBeginBalance;
        public double HEndBalance;
        public double HTimes;
        public double HRelationQty;
        public double HRelationMoney;
        public string HUpDater;
        public string HUpDateDate;
        public string HExplanation;
        public string HRemark;
        public long HInterID;
        public long HYear;
        public long HPeriod;
        public string HBillSubType;
        public long HItemID;
        public string HMaker;
        public string HMakeDate;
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
