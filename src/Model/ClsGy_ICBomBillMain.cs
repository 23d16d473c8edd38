/*
 * Holds the header of a production BOM bill. It stores IDs, a bill number, a date, a year and a
 * period. It also keeps workflow stamps as name-and-date string pairs for the maker, updater,
 * backer, checker, closer and deleter, along with the product material, its unit, a quantity and a
 * rate.
 */
using System;

namespace Model
{
    /// <summary>
    /// 生产BOM主表
    /// </summary>
    public class ClsGy_ICBomBillMain
    {
        public long HInterID;
        public string HBillNo;
        /// <summary>
        /// HDate is a DateTime, while every workflow date below it is a string.
        /// </summary>
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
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
        public long HParentID;
        public string HVersion;
        public long HMaterTypeID;
        public string HStatus;
        public long HMaterID;
        public string HPicNo;
        public long HUnitID;
        public double HQty;
        /// <summary>
        /// HProdRate is a float, unlike the double HQty, so it keeps only about seven significant
        /// digits.
        /// </summary>
        public float HProdRate;
        public string HJump;
    }
}
