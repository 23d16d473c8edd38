/*
 * Line record of public fields with no methods. HTargetQty, HEndTargetQty and HPresentRate are
 * float, not double like the relation fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 达量指标单明细
    /// </summary>
    public class ClsXs_SaleEnoughTargetBillSub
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
        public long HCusID;
        public long HCusTypeID;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        /// <summary>
        /// A float keeps about 7 significant digits: 12345678 stored here reads back unchanged, but
        /// 123456789 reads back as 123456792.
        /// </summary>
        public float HTargetQty;
        public float HEndTargetQty;
        public float HPresentRate;
    }
}
