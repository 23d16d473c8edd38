/*
 * Holds one detail row with the shared link and close fields plus check values. HBillNo_bak sits
 * beside HInterID and HEntryID as a separate string.
 */
using System;

namespace Model
{
    /// <summary>
    /// 首件检验单明细
    /// </summary>
    public class ClsQC_FirstPieceCheckBillSub
    {
        public long HInterID;
        public string HBillNo_bak;
        public long HEntryID;
        public string HCloseMan;
        public DateTime HEntryCloseDate;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public long HQCCheckItemID;
        public string HQCStd;
        public string HUnit;
        public string HQCNote;
        public string HResult;
        /// <summary>
        /// HMax, HMin and HAvg are strings, so no numeric relation between them is enforced and
        /// HAvg is not computed here.
        /// </summary>
        public string HMax;
        public string HMin;
        public string HAvg;
    }
}
