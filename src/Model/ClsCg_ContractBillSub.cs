/*
 * Holds one purchase-contract detail row. HMoney, HTaxRate, HTaxMoney and HlineTotal are
 * independent doubles, so nothing here makes the line total equal money plus tax.
 */
using System;

namespace Model
{
    /// <summary>
    /// 采购合同明细
    /// </summary>
    public class ClsCg_ContractBillSub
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
        /// A DateTime field, so it reads as DateTime.MinValue until a value is assigned.
        /// </summary>
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public double HTaxRate;
        public double HTaxMoney;
        public double HlineTotal;
    }
}
