/*
 * Holds one detail line of a patrol inspection bill as public fields. Unlike the other inspection
 * details it has no HQCCheckClassID or HResult. Instead it keeps free-text fields HQCNote1 through
 * HQCNote10.
 */
using System;

namespace Model
{
    /// <summary>
    /// 巡检单明细
    /// </summary>
    public class ClsQC_PatrolProcCheckBillSub
    {
        public long HInterID;
        public string HBillNo_bak;
        public long HEntryID;
        public string HCloseMan;
        public DateTime HEntryCloseDate;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public long HQCCheckItemID;
        public string HQCStd;
        /// <summary>
        /// The notes are numbered fields, not a list, so an extra note means adding a field and
        /// updating every reader and writer.
        /// </summary>
        public string HQCNote1;
        public string HQCNote2;
        public string HQCNote3;
        public string HQCNote4;
        public string HQCNote5;
        public string HQCNote6;
        public string HQCNote7;
        public string HQCNote8;
        public string HQCNote9;
        public string HQCNote10;
    }
}
