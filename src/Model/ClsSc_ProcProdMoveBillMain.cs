/*
 * Holds the header of a move bill as public fields, with HOutProcID and HInProcID stored side by
 * side and no rule here that they differ. HDate is a DateTime that defaults to DateTime.MinValue,
 * while the audit dates are strings with no enforced format.
 */
using System;

namespace Model
{
    public class ClsSc_ProcProdMoveBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public long HOutProcID;
        public string HBacker;
        public string HBackDate;
        public string HChecker;
        public string HCheckDate;
        public string HMaker;
        public string HMakeDate;
        public string HUpDater;
        public string HUpDateDate;
        public string HCloseMan;
        public string HCloseDate;
        public bool HCloseType;
        public string HDeleteMan;
        public string HDeleteDate;
        public long HInterID;
        public long HInProcID;
    }
}
