/*
 * Holds one clue detail row as public fields; unlike the clue main class, its HBeginDate and
 * HEndDate are DateTime values rather than strings, so they default to DateTime.MinValue instead
 * of null.
 */
using System;

namespace Model
{
    /// <summary>
    /// 线索明细
    /// </summary>
    public class ClsCrm_ClueBillSub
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
        public long HEmpID;
        public long HDeptID;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public string HNote;
    }
}
