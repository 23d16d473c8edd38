/*
 * Line record of public fields. It pairs HOldPrice and HNewPrice with an HBeginDate to HEndDate
 * range, and it enforces no ordering within either pair.
 */
using System;

namespace Model
{
    /// <summary>
    /// 促销降价申请单明细
    /// </summary>
    public class ClsXs_SaleCutPriceBillSub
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
        public long HCusID;
        public long HCusTypeID;
        public long HMaterID;
        public long HUnitID;
        public double HOldPrice;
        public double HNewPrice;
        /// <summary>
        /// Both range dates are DateTime values, so unset ones read DateTime.MinValue, and a range
        /// check against them treats an unset start as the earliest possible date.
        /// </summary>
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public string HReason;
    }
}
