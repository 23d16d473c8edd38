/*
 * Holds one 收款单 detail line as plain public fields with no logic. Each line carries several groups
 * of ID, entry ID and bill number fields, one group per related bill kind, along with quantity and
 * money values. The line is shaped the same way as ClsYS_ReceiveBillMain, with doubles for amounts
 * and a float for the rate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 收款单明细
    /// </summary>
    public class ClsYS_ReceiveBillSub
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
        /// <summary>
        /// HEntryCloseDate is a DateTime, but HSourceDate is a string, so the two line dates cannot
        /// be compared without parsing HSourceDate.
        /// </summary>
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public long HPOOrderInterID;
        public long HPOOrderEntryID;
        public string HPOOrderBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        public long HPOContractInterID;
        public long HPOContractEntryID;
        public string HPOContractBillNo;
        public long HSeContractInterID;
        public long HSeContractEntryID;
        public string HSeContractBillNo;
        public string HReceiveBillNo;
        public long HReceiveBillInterID;
        public long HReceiveBillEntryID;
        public string HSourceDate;
        public double HSourceMoney;
        public double HSourceMoneyBB;
        public double HReadyCheckMoney;
        public double HUnCheckMoney;
        public double HCheckMoney;
        public double HCheckMoneyBB;
        /// <summary>
        /// HInovceExRate is a float like the header's rates, while every money field beside it is a
        /// double.
        /// </summary>
        public float HInovceExRate;
        public string HSourceRemark;
    }
}
