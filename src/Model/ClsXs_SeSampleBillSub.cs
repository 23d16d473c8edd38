/*
 * Line record of public fields without logic. It matches ClsXs_SeProdPlanBillSub except that it
 * has no HType field.
 */
namespace Model
{
    /// <summary>
    /// 样品需求单明细
    /// </summary>
    public class ClsXs_SeSampleBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public string HColor;
        public string HDispose;
        public double HQty;
        public long HSecUnitID;
        public string HSecUnitNumber;
        /// <summary>
        /// HSecUnitRate, HSecQty and HQty are stored separately and are not kept in ratio; a rate
        /// of 2 with HQty 10 still leaves HSecQty at 0 until set.
        /// </summary>
        public double HSecUnitRate;
        public double HSecQty;
        public double HOtherQty;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
