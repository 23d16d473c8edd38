/*
 * Holds one detail row of a mould design plan with planned and summed times, money and four
 * DateTime dates, all as public fields with no methods.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具设计计划单明细
    /// </summary>
    public class ClsSc_MouldDesignPlanBillSub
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
        public long HProjectStepID;
        public long HEmpID;
        public long HPlanTimes;
        /// <summary>
        /// HPlanMoney and HMoney are longs, so storing 12.5 needs an explicit cast that truncates
        /// it to 12.
        /// </summary>
        public long HPlanMoney;
        public long HSumTimes;
        public long HMoney;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public DateTime HBeginDate;
        public DateTime HEndDate;
    }
}
