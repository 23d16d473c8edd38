/*
 * Holds a bill header with the shared bill, check-flow and audit fields. It adds a customer name
 * and count, visit begin and end strings, and six fixed visitor name and phone pairs. It has no
 * logic.
 */
using System;

namespace Model
{
    /// <summary>
    /// 来客接待主表
    /// </summary>
    public class ClsOF_VisitorPlanBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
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
        /// <summary>
        /// HCusQty is stored on its own, so it need not match how many of the six name slots are
        /// filled.
        /// </summary>
        public string HCusName;
        public long HCusQty;
        public string HVisitorBDate;
        public string HVisitorEDate;
        /// <summary>
        /// Only six visitors fit, and a seventh has no field. Each HVisitorNameN pairs with the
        /// HLinkPhoneN of the same number.
        /// </summary>
        public string HVisitorName1;
        public string HLinkPhone1;
        public string HVisitorName2;
        public string HLinkPhone2;
        public string HVisitorName3;
        public string HLinkPhone3;
        public string HVisitorName4;
        public string HLinkPhone4;
        public string HVisitorName5;
        public string HLinkPhone5;
        public string HVisitorName6;
        public string HLinkPhone6;
    }
}
