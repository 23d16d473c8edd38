/*
 * Detail line with HQty, HPrice and HMoney as separate doubles. HMoney is not computed from the
 * other two here, so a line with HQty 3 and HPrice 2.5 keeps whatever HMoney the caller set, not
 * necessarily 7.5.
 */
using System;

namespace Model
{
    /// <summary>
    /// 报废申请单明细
    /// </summary>
    public class ClsSc_MateWasterRequestBillSub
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
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public string HBatchNo;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public long HICMOInterID;
        public string HICMOBillNo;
    }
}
