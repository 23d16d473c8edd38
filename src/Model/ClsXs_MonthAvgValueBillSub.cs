/*
 * Line record of public numeric fields with no computation. HSumValue, HlineTotal, HAvgValue,
 * HSumTotal and HAvgValue2 are stored values, not derived ones, so the object does not keep them
 * in step with the HQty_ fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 月度人均产值表明细
    /// </summary>
    public class ClsXs_MonthAvgValueBillSub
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
        public long HValueID;
        public double HSumValue;
        public double HQty_JJG;
        public double HQty_ZP;
        public double HQty_CJJS;
        /// <summary>
        /// HQty_ZZYB is long while its HQty_ neighbours are double. Assigning a double to it needs
        /// an explicit cast, which truncates, so 2.7 becomes 2.
        /// </summary>
        public long HQty_ZZYB;
        public double HQty_ZZSB;
        public double HQty_BMCL;
        public double HQty_CK;
        public double HQty_JH;
        public double HQty_JY;
        public double HQty_JS;
        public double HQty_GY;
        public double HlineTotal;
        /// <summary>
        /// HAvgValue defaults to 0, as does HAvgValue2. A caller that computes an average into it
        /// from zero totals gets NaN from 0.0 / 0.0, not an exception.
        /// </summary>
        public double HAvgValue;
        public double HQty_GLFT;
        public double HSumTotal;
        public double HAvgValue2;
    }
}
