/*
 * Adds report-header fields to whatever members DBUtility.ClsXt_BaseBillMain declares, so a new
 * instance has this class's fields at zero or null alongside the base class's own state. HSumTimes
 * is float while HPlanQty and HInStockQty are double.
 */
namespace Model
{
    /// <summary>
    /// 工序汇报单主表
    /// </summary>
    public class ClsSc_ProcessReportMain : DBUtility.ClsXt_BaseBillMain
    {
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HSupID;
        public long HDeptID;
        public string HDeptNumber;
        public long HGroupID;
        public string HGroupNumber;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public double HPlanQty;
        public double HInStockQty;
        public float HSumTimes;
        public string HExplanation;
        public string HInnerBillNo;
        public string HMarker;
    }
}
