/*
 * Header record of public fields only. Apart from HInterID, HDate, HYear and HPeriod, every field
 * is a string, including HCusID, HEmpID, HDeptID and HQuotationDate. None of them is validated,
 * and each defaults to null, so an id held here cannot be compared numerically without parsing it
 * first.
 */
using System;

namespace Model
{
    /// <summary>
    /// 报价单主表
    /// </summary>
    public class ClsXs_SeQuotation_ccjgBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public string HCusID;
        public string HEmpID;
        public string HDeptID;
        public string HQuotationDate;
        public string HQuotationStatus;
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
    }
}
