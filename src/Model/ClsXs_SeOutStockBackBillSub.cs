/*
 * Line record of public fields with no computation. It carries both an untaxed price and money
 * pair and a taxed pair, and none of these is derived from the others.
 */
using System;

namespace Model
{
    /// <summary>
    /// 退货通知单明细
    /// </summary>
    public class ClsXs_SeOutStockBackBillSub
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
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public double HTaxPrice;
        public double HTaxMoney;
        /// <summary>
        /// HWHID defaults to 0 when not set. The HSeOrder fields that follow use the HSource
        /// pattern of two long ids and a string number.
        /// </summary>
        public long HWHID;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
    }
}
