/*
 * Holds one detail row: the source, relation and close fields also present in the other detail
 * classes here, then an employee ID with old and new department, group and post IDs side by side.
 */
using System;

namespace Model
{
    /// <summary>
    /// 人员异动表明细
    /// </summary>
    public class ClsHR_EmpChangeBillSub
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
        public long HEmpID;
        /// <summary>
        /// Each old/new pair is stored independently; nothing here checks that the two differ or
        /// that both are set.
        /// </summary>
        public long HOldDeptID;
        public long HDeptID;
        public long HOldGroupID;
        public long HGroupID;
        public long HOldPostID;
        public long HPostID;
        public string HReason;
    }
}
