/*
 * Holds one pay row for a repair cost record as public fields; HBTimes and HETimes are DateTime
 * values, while HTimes, HRelTimes, HPayMoney and HRelPay are doubles.
 */
using System;

namespace Model
{
    public class ClsCrm_ProductCostRepairBillSub_Pay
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
        public long HEmpID;
        public long HWorkTypeID;
        public double HPayMoney;
        public DateTime HBTimes;
        public DateTime HETimes;
        /// <summary>
        /// No code here computes HTimes from HBTimes and HETimes, or HRelPay from the other values;
        /// each holds whatever the caller stores.
        /// </summary>
        public double HTimes;
        public double HRelTimes;
        public double HRelPay;
    }
}
