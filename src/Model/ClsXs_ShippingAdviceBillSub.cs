/*
 * Holds one shipping advice detail row as public fields. It has source bill links and close state
 * but no material, quantity or price fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 装船通知单明细
    /// </summary>
    public class ClsXs_ShippingAdviceBillSub
    {
        public long HInterID;
        public string HBillNo_bak;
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
    }
}
