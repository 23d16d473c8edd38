/*
 * Holds one plan detail row as public fields with no behavior.
 */
namespace Model
{
    /// <summary>
    /// 月度任务单明细
    /// </summary>
    public class ClsCrm_WorkMonthPlanBillSub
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
        /// HEntryCloseDate is a string here, while the product and campaign detail classes use
        /// DateTime for the same field.
        /// </summary>
        public string HEntryCloseDate;
        public string HRemark;
        public long HWorkItemID;
        public string HItemNote;
        /// <summary>
        /// Begin and end dates are unchecked strings.
        /// </summary>
        public string HBeginDate;
        public string HEndDate;
        public string HLev;
        public string HAddr;
        public long HCusID;
        public long HLinkManID;
    }
}
