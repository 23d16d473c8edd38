/*
 * Holds one detail row as public fields, adding employee, department and material IDs, float
 * quantity, price and money, and a string reason to the shared source and close fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 索赔单明细
    /// </summary>
    public class ClsOF_DormCounterclaimBillSub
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
        public long HDeptID;
        public long HMaterID;
        /// <summary>
        /// HQty, HPrice and HMoney are float, with about seven significant digits, and no code here
        /// derives HMoney; for example, 3 at 19.99 gives 59.97 only if a caller computes and stores
        /// it.
        /// </summary>
        public float HQty;
        public float HPrice;
        public float HMoney;
        public string HReason;
    }
}
