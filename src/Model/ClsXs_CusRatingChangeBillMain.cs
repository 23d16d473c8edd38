/*
 * Holds one header record as public fields, in an order unlike the other headers. It has no
 * HBillType, HBillStatus, check-flow or HCloseType fields, and keeps approval state as text pairs
 * such as HFinanceCheck with HFinanceCheckStatus.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户信用额度申请单主表
    /// </summary>
    public class ClsXs_CusRatingChangeBillMain
    {
        public string HBillNo;
        public long HDeptID;
        public long HEmpID;
        public long HCusID;
        public DateTime HDate;
        /// <summary>
        /// HOldRating and HNewRating are doubles with no bound or ordering rule here.
        /// </summary>
        public double HOldRating;
        public double HNewRating;
        public string HReason;
        public string HFinanceCheck;
        public string HFinanceCheckStatus;
        public string HGeneralManager;
        public string HGeneralManagerStatus;
        public string HUpDater;
        public string HUpDateDate;
        public long HInterID;
        public long HYear;
        public long HPeriod;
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
