/*
 * Holds one complaint detail row as public fields; HQty, HPrice and HMoney are independent
 * doubles, so HMoney is whatever the caller stores and is not computed from the other two here.
 */
namespace Model
{
    /// <summary>
    /// 客户投诉记录明细
    /// </summary>
    public class ClsCrm_CusAppealBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public string HBatchNo;
        public string HBackReason;
        public string HRemark;
    }
}
