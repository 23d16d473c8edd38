/*
 * Line record of public fields with no computation. HAllMoney and HMoney are stored apart from
 * HQty, HPrice and HRate, and none is derived from the others.
 */
using System;

namespace Model
{
    /// <summary>
    /// 销售报价单明细
    /// </summary>
    public class ClsXs_SeQuotationBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public double HDisposeRate;
        public double HQty;
        public double HPrice;
        public double HRelPrice;
        public double HRate;
        public double HAllMoney;
        public double HMoney;
        public DateTime HDate;
        public string HRemark;
        public string HType;
        /// <summary>
        /// HSourceInterID and HSourceEntryID are strings here, unlike the long versions in the
        /// other line records, so copying from a long needs ToString() and copying back needs
        /// parsing.
        /// </summary>
        public string HSourceInterID;
        public string HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
