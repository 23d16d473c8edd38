/*
 * Header record with no behaviour. It carries two long IDs, HWHID and HSCWHID, that are not
 * checked against each other, and string fields HInnerBillNo, HExplanation and HStockType whose
 * content is not validated here. On a new instance the check-flow IDs and HBillStatus start at 0
 * and the audit stamps at null.
 */
using System;

namespace Model
{
    /// <summary>
    /// 报废申请单主表
    /// </summary>
    public class ClsSc_MateWasterRequestBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public long HEmpID;
        public string HEmpNumber;
        public long HDeptID;
        public string HDeptNumber;
        public string HRemark;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public int HBillStatus;
        public string HBillType;
        public string HBillSubType;
        public long HGroupID;
        public long HWHID;
        public long HSCWHID;
        public string HInnerBillNo;
        public string HExplanation;
        public string HStockType;
    }
}
