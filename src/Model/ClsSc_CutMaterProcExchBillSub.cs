/*
 * Detail-line record made only of public fields, with no constructor, methods or validation. A new
 * instance starts with zeros, nulls, false and DateTime.MinValue. Any rule on HQty, HWeight, dates
 * or the HSource link fields is kept by the code that fills or reads it.
 */
using System;

namespace Model
{
    /// <summary>
    /// 碎料流传单明细
    /// </summary>
    public class ClsSc_CutMaterProcExchBillSub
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
        public double HQty;
        public DateTime HDate;
        public double HWeight;
        public long HSourceID_Cut;
        public long HEmpID_Cut;
        public string HBatchNo;
        public long HSourceID_Put;
        public long HEmpID_Put;
        public long HEmpID_Mater;
    }
}
