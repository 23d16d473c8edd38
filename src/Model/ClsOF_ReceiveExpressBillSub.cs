/*
 * Holds one detail row as public fields with no logic. A new instance has zeros, null strings,
 * false and DateTime.MinValue until a caller assigns values.
 */
using System;

namespace Model
{
    /// <summary>
    /// 收件单明细
    /// </summary>
    public class ClsOF_ReceiveExpressBillSub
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
        public string HItemName;
        public string HItemDesc;
        /// <summary>
        /// HQty, HPrice and HMoney are float, while HRelationQty and HRelationMoney are double. A
        /// float 0.1 widened to double reads about 0.10000000149.
        /// </summary>
        public float HQty;
        public float HPrice;
        public float HMoney;
    }
}
