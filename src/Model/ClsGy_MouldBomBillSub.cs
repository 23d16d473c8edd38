/*
 * Holds one detail row as public fields and pulls in System only for DateTime. HInterID and
 * HEntryID are plain longs with no uniqueness or link check in this class.
 */
using System;

namespace Model
{
    /// <summary>
    /// 模具BOM明细
    /// </summary>
    public class ClsGy_MouldBomBillSub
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
        /// HEntryCloseDate starts at DateTime.MinValue if unset, while HCloseMan is a string that
        /// starts as null.
        /// </summary>
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HMaterID;
        public long HUnitID;
        public string HChildType;
        public double HRelQty;
        public double HQty;
        /// <summary>
        /// HWasteRate is a float, unlike the double quantities HRelQty and HQty, so it carries less
        /// precision.
        /// </summary>
        public float HWasteRate;
        public long HProcID;
        public long HWhID;
        public string HRemark2;
        public string HRemark3;
        public string HRemark4;
    }
}
