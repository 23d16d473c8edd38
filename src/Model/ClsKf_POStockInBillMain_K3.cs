/*
 * Declares fifteen public fields and no logic, with every id typed long and HDate typed DateTime.
 */
using System;

namespace Model
{
    public class ClsKf_POStockInBillMain_K3
    {
        public long HInterID;
        public string HBillNo;
        public string HBillType;
        /// <summary>
        /// A long, unlike the bool in ClsKf_POStockInBillMain, so copying between the two needs an
        /// explicit conversion.
        /// </summary>
        public long HRedBlueFlag;
        public DateTime HDate;
        public long HSupID;
        public long HSecManagerID;
        public long HKeeperID;
        public long HBillerID;
        public long HPOStyle;
        public string HExplanation;
        public long HDeptID;
        public long HManagerID;
        public long HEmpID;
        public long HCussentAcctID;
    }
}
