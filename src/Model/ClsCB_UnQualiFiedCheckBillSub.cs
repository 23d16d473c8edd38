/*
 * Holds one detail row of the nonconformance review bill. It stores its money amounts and rates as
 * doubles alongside the usual source-bill link fields.
 */
namespace Model
{
    /// <summary>
    /// 不合格审理单明细
    /// </summary>
    public class ClsCB_UnQualiFiedCheckBillSub
    {
        public long HEntryID;
        public long HMaterID;
        public double HProcMoney;
        public double HQty;
        public double HUnQty;
        public double HHSMoney;
        public double HCJMoney;
        public double HSunHao;
        public double HUnRate;
        public string HCheckItemRemark;
        public string HUnQualiFied;
        /// <summary>
        /// HHSType is a bool, so it reads as false on any row where it was never set.
        /// </summary>
        public bool HHSType;
        public string HCloseMan;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public double HRelationQty;
        public double HRelationMoney;
        public long HInterID;
    }
}
