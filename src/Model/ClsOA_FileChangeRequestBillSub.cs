/*
 * Holds one detail row as public mutable fields with no methods or checks, so callers fill and
 * read every value directly, including source, relation, close, material, quantity and sales-order
 * reference fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 文件变更申请单明细
    /// </summary>
    public class ClsOA_FileChangeRequestBillSub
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
        /// HEntryCloseDate and HDate are value-type DateTime fields, so when unset they read as
        /// DateTime.MinValue instead of null.
        /// </summary>
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public DateTime HDate;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
    }
}
