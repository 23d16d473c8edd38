/*
 * Declares thirteen public fields with no behaviour; HFManagerID, HManagerID and HSManagerID are
 * three separate long ids, each 0 until assigned.
 */
using System;

namespace Model
{
    public class ClsKf_OtherInBillMain_K3
    {
        public long HInterID;
        public string HBillNo;
        public string HBillType;
        public DateTime HDate;
        public long HSupplyID;
        public long HFManagerID;
        public long HManagerID;
        public long HBillerID;
        public long HDeptID;
        public long HEmpID;
        public string HExplanation;
        public string HRemark;
        public long HSManagerID;
    }
}
