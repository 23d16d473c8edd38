/*
 * Holds one detail row with the same field names and types as ClsGy_MouldFileSub. It is a separate
 * class, though, so values must be copied field by field to move between the two.
 */
using System;

namespace Model
{
    public class ClsGy_MouldFileSub2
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
    }
}
