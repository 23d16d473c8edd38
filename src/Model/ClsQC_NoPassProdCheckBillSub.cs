/*
 * Holds one detail row with the shared link and close fields, then material, quantity and reason
 * IDs, alongside several names and bill numbers kept as plain text.
 */
using System;

namespace Model
{
    /// <summary>
    /// 不合格评审单明细
    /// </summary>
    public class ClsQC_NoPassProdCheckBillSub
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
        public long HMaterID;
        public long HUnitID;
        /// <summary>
        /// HMustQty, HBadQty and HBadPCSQty are separate longs, and none is computed from the
        /// others here.
        /// </summary>
        public long HMustQty;
        public long HBadQty;
        public long HBadReasonID;
        public string HDisposeNote;
        public string HEmpName;
        public long HProcID;
        public long HBadPCSQty;
        public string HWasterReasonName;
        public string HPunishmentBillNo;
        /// <summary>
        /// HMRBChecker, HSQProcName, HZRProcName and HPSProcName are free strings while HProcID is
        /// a numeric ID, so the names and the ID are not linked here.
        /// </summary>
        public string HMRBChecker;
        public string HSQProcName;
        public string HZRProcName;
        public string HPSProcName;
        public long HQCResultID;
    }
}
