/*
 * Holds one invoice header as public fields with no behaviour. Its field list is identical to
 * ClsXs_InvoiceSpecBillMain, from HYear through HCheckStatus.
 */
using System;

namespace Model
{
    /// <summary>
    /// 销售发票主表
    /// </summary>
    public class ClsXs_InvoiceBillMain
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
        public string HHookMan;
        public DateTime HHookDate;
        public long HSellSID;
        public long HSSID;
        public DateTime HReceiveDate;
        public long HCusID;
        public long HCurID;
        /// <summary>
        /// HExRate is a float while HSumMoney and the other amounts are double, so a rate of 6.9
        /// becomes 6.900000095367432 when multiplied with them.
        /// </summary>
        public float HExRate;
        public long HEmpID;
        public long HManagerID;
        public long HDeptID;
        public string HExplanation;
        public string HInnerBillNo;
        public bool HRedBlueFlag;
        /// <summary>
        /// HSumMoney, HCheckMoney, HCheckMoneyFor and HRemainMoney are independent doubles. Nothing
        /// here derives HRemainMoney from the others or keeps them in step.
        /// </summary>
        public double HSumMoney;
        public double HCheckMoney;
        public double HCheckMoneyFor;
        public double HRemainMoney;
        public long HCheckStatus;
    }
}
