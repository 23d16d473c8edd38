/*
 * Detail line whose HQty and HPieceQty are float, with about seven significant digits, so 16777217
 * is stored as 16777216. HScanDate is a DateTime, and HBarCode_Pack sits beside HBarCode with no
 * check between them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 上料单明细
    /// </summary>
    public class ClsSc_MaterToSourceBillSub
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
        public long HMaterID;
        public long HUnitID;
        public float HQty;
        public float HPieceQty;
        public DateTime HScanDate;
        public string HBarCode;
        public string HBarCode_Pack;
    }
}
