/*
 * Holds one detail row with a run of float pay amounts and a list of ClsGy_SelfEntryValue items.
 * No code here derives one amount from another, so totals such as HPayTotal hold only what the
 * caller stores.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 工资单明细
    /// </summary>
    public class ClsPay_PayMentBillSub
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
        public string HEmpName;
        public string HEmpType;
        public long HPostID;
        /// <summary>
        /// The pay amounts are float, so cents are lost at large values; for example, 100000.01f is
        /// stored as 100000.0078125.
        /// </summary>
        public float HPiecePay;
        public float HTimesPay;
        public float HFixPay;
        public float HBasePay;
        public float HWorkTimes;
        public float HPayTotal;
        public float HSubsidyTotal;
        public float HDeuctTotal;
        public float HShoudPay;
        public float HInsurance;
        public float HTaxBefore;
        public float HTax;
        public float HRelPay;
        /// <summary>
        /// HPayStatus is a plain bool that reads false on a new row until set; HPayRemark and
        /// HUnPayRemark are separate strings.
        /// </summary>
        public bool HPayStatus;
        public string HPayRemark;
        public string HUnPayRemark;
        /// <summary>
        /// Starts as an empty list for each instance rather than null.
        /// </summary>
        public List<ClsGy_SelfEntryValue> oSelfValue = new List<ClsGy_SelfEntryValue>();
    }
}
