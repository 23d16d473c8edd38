/*
 * Holds one detail line of a process inspection bill as public fields without logic. Its fields
 * match the incoming-material inspection detail, with HEntryID placed right after HInterID.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序检验单明细
    /// </summary>
    public class ClsQC_ProcessCheckBillSub
    {
        public long HInterID;
        public long HEntryID;
        public string HBillNo_bak;
        public string HCloseMan;
        public DateTime HEntryCloseDate;
        /// <summary>
        /// HCloseType is a bool, so a new line starts at false and has no separate unset state.
        /// </summary>
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public long HQCCheckClassID;
        public long HQCCheckItemID;
        public string HQCStd;
        public string HQCRelValue;
        public string HResult;
        public long HProcCheckEmp;
        public DateTime HProcCheckTime;
    }
}
