/*
 * Holds a compact message record as public fields; HBillStatus is a long here, and HReadFlag and
 * HSystemFlag default to false.
 */
using System;

namespace Model
{
    public class ClsOA_EmpMinMessage
    {
        public DateTime HDate;
        public string HSendMan;
        public string HReceiveMan;
        public string HDescription;
        public string HBillType;
        public long HBillStatus;
        public bool HReadFlag;
        public bool HSystemFlag;
    }
}
