/*
 * Holds the header of one nonconformance review bill. It records the material, group and employee,
 * the checked and failed quantities (HQty, HUnQty), the process and batch identifiers, and two
 * reason texts. HDate is a DateTime, but every audit date is a string.
 */
using System;

namespace Model
{
    /// <summary>
    /// 不合格审理单主表
    /// </summary>
    public class ClsCB_UnQualiFiedCheckBillMain
    {
        public string HBillNo;
        public long HMaterID;
        public long HGroupID;
        public long HEmpID;
        public double HQty;
        public double HUnQty;
        public string HProcNo;
        public string HBatchNo;
        public string HType;
        public string HReason;
        public string HReason1;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HInterID;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
