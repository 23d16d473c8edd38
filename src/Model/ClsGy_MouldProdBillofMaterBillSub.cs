/*
 * Holds one detail row as public fields with no methods. Unset strings are null, numbers 0, flags
 * false and the DateTime field is DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模治具清单明细
    /// </summary>
    public class ClsGy_MouldProdBillofMaterBillSub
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
        public long HUnitID;
        /// <summary>
        /// HQty is a double, so fractional quantities are stored as given, subject to binary
        /// rounding.
        /// </summary>
        public double HQty;
        public long HWhID;
        public long HProcID;
        public string HRemark2;
        public string HRemark3;
        public string HRemark4;
    }
}
