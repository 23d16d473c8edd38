/*
 * Detail row kept in ClsSc_ICMOSortBillMain.DetailColl. HiForeColor and HiBackColor are plain
 * strings with no format check, and HCloseType starts false.
 */
using System;

namespace Model
{
    public class ClsSc_ICMOSortBillSub
    {
        public long HInterID;
        public long HEntryID;
        public DateTime HMasterDate;
        public DateTime HDate;
        public double HQty;
        public long HStatusTag;
        public string HiForeColor;
        public string HiBackColor;
        public string HRemark;
        public string HCloseMan;
        public bool HCloseType;
    }
}
