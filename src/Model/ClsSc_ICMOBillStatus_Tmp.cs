/*
 * Snapshot of status and quantity figures with no behaviour of its own. The quantities are
 * doubles, while HICMOStatus and HSumTimes are long, and the three bool flags start false. No
 * field is derived from another here, so figures such as HDateFinishQty and HUnitFinishQty only
 * agree if the code filling the record makes them agree.
 */
using System;

namespace Model
{
    public class ClsSc_ICMOBillStatus_Tmp
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public DateTime HDate;
        public long HICMOInterID;
        public string HICMOBillNo;
        public string HSplitNO;
        public long HICMOStatus;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public long HSourceID;
        public string HSourceNumber;
        public double HPlanQty;
        public double HSplitPlanQty;
        public double HSplitRelationQty;
        public double HDatePlanQty;
        public double HUnitFinishQty;
        public double HDateFinishQty;
        public double HBadQty;
        public double HUnitBadQty;
        public double HWasterQty;
        public long HSumTimes;
        public bool HFinishFlag;
        public bool HCurWorkFlag;
        public bool HCurQualityFlag;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public long HRelationInterID;
        public long HInterID;
    }
}
