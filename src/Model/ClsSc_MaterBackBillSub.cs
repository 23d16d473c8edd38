/*
 * Detail line with HQty, HWeight and HSumWeight as independent doubles. HSumWeight is not derived
 * here, so with HQty 4 and HWeight 2.5 it holds whatever the caller set rather than 10.
 * HEntryCloseDate is non-nullable and reads DateTime.MinValue until set.
 */
using System;

namespace Model
{
    /// <summary>
    /// 回收料记录单明细
    /// </summary>
    public class ClsSc_MaterBackBillSub
    {
        public long HInterID;
        public string HBillNo_bak;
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
        public DateTime HDate;
        public long HEmpID;
        public long HSourceID;
        public long HMaterID;
        public string HBatchNo;
        public double HQty;
        public double HWeight;
        public double HSumWeight;
        public string HPackNum;
    }
}
