/*
 * Holds one detail row that pairs old and new prices with a date range. The class stores both
 * pairs side by side and computes nothing from them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 定额申请表明细
    /// </summary>
    public class ClsPay_ProcPriceRequestBillSub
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
        public long HProcID;
        /// <summary>
        /// These prices are double, unlike the float pay amounts in other classes here, so they
        /// keep about fifteen to sixteen significant digits.
        /// </summary>
        public double HOldPrice;
        public double HOldFixPrice;
        public double HPrice;
        public double HFixPrice;
        /// <summary>
        /// HBeginDate and HEndDate default to DateTime.MinValue, and no check here keeps HEndDate
        /// after HBeginDate.
        /// </summary>
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public bool HCostFlag;
        public long HSourceID;
    }
}
