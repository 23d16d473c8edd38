/*
 * Groups the values of one detail row as public mutable fields with no logic. Unset numbers read
 * 0, strings null, HCloseType false and HScanDate DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    /// 生产包装单明细
    /// </summary>
    public class ClsSc_PackUnionBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public long HSourceID;
        public long HEquipID;
        public long HGroupID;
        public long HWorkerID;
        public DateTime HScanDate;
        public string HBarCode;
        public string HBarCode_Pack;
        public string HRemark;
        public string HCloseMan;
        public bool HCloseType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        /// <summary>
        /// HRelationQty and HRelationMoney are stored values; nothing here derives them from HQty.
        /// </summary>
        public double HRelationQty;
        public double HRelationMoney;
    }
}
