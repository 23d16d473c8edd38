/*
 * Holds one detail row with the common source and close fields, then material, process and
 * employee IDs, times, quantity and a rate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 期初结存调整单明细
    /// </summary>
    public class ClsPay_EmpInitChangeBillSub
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
        public long HMaterID;
        public long HProcID;
        public long HEmpID;
        public double HTimes;
        public double HQty;
        /// <summary>
        /// HEmpRate is float while HTimes and HQty are double. Mixing them widens the float and can
        /// expose digits beyond its roughly seven significant ones.
        /// </summary>
        public float HEmpRate;
    }
}
