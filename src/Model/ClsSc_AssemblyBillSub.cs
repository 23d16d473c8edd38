/*
 * Holds one detail row in public mutable fields with no logic. Strings start null, numbers start
 * at 0, HCloseType starts false and HScanDate starts as DateTime.MinValue until set.
 */
using System;

namespace Model
{
    /// <summary>
    /// 生产组装单明细
    /// </summary>
    public class ClsSc_AssemblyBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HUnitID;
        /// <summary>
        /// HQty, HRelationQty and HRelationMoney are double, so fractional quantities are kept, and
        /// no range or sign is enforced.
        /// </summary>
        public double HQty;
        public long HSourceID;
        public long HEquipID;
        public long HGroupID;
        public long HWorkerID;
        public DateTime HScanDate;
        public string HBarCode;
        public string HBarCode_P;
        public string HSNNumber;
        public string HRemark;
        public string HCloseMan;
        public bool HCloseType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
