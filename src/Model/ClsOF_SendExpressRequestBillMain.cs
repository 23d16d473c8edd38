/*
 * Holds the header of one ClsOF_SendExpressRequestBill as public fields: period and bill
 * identifiers, check-flow IDs, audit names and dates, then sender, recipient and bag details.
 * Nothing validates or links these fields. A new instance has zeros, nulls, false and
 * DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 发件申请单主表
    /// </summary>
    public class ClsOF_SendExpressRequestBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        /// <summary>
        /// HDate is a DateTime, but audit dates such as HCheckDate and HMakeDate are strings, so
        /// nothing parses or range-checks them.
        /// </summary>
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
        public long HCompID;
        public long HReceiveTypeID;
        public long HSenderID;
        public string HSendAddr;
        public string HSenderLinkPhone;
        public string HSenderMobPhone;
        public long HDeptID;
        public string HSendRemark;
        public string HRecAddr;
        public string HRecerName;
        public string HRecerLinkPhone;
        public string HRecerMobPhone;
        /// <summary>
        /// The bag weight, count and piece values are float, which keeps only about seven
        /// significant digits.
        /// </summary>
        public float HBagWeight;
        public float HBag;
        public float HBagPiece;
        public string HBagRemark;
    }
}
