/*
 * Holds one detail row as public fields, adding long building and dorm IDs and string bed, check
 * item, standard and result fields to the shared source and close fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 检查记录登记表明细
    /// </summary>
    public class ClsOF_DormCheckBookBillSub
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
        public long HBuildingID;
        public long HDormID;
        public string HBedNo;
        /// <summary>
        /// HCheckItem, HCheckStd and HCheckResult are free strings, so this class enforces no set
        /// of allowed values.
        /// </summary>
        public string HCheckItem;
        public string HCheckStd;
        public string HCheckResult;
    }
}
