/*
 * Flat set of public fields in which every reference is a long ID with no matching string number,
 * unlike ClsSc_ICMOBillMain. With no methods, values pass through unchecked.
 */
using System;

namespace Model
{
    public class ClsSc_ICMOBillMain_K3
    {
        public long HInterID;
        public string HBillNo;
        public string HBillType;
        public long HMaterID;
        public long HCostObjID;
        public long HBomID;
        public long HRoutingInterID;
        public long HDeptID;
        public long HUnitID;
        public double HPlanQty;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public string HRemark;
        public long HBillerID;
        public long HSeOrderInterID;
        public string HType;
        public long HSeOrderEntryID;
        public long HCusID;
        public string HBatchNo;
        public long HAreaID;
        public long HRoutingID;
        /// <summary>
        /// The three HDiameter fields are long, so only whole values fit; a fractional value would
        /// be cut off by the cast needed to assign it.
        /// </summary>
        public long HDiameter1;
        public long HDiameter2;
        public long HDiameter3;
        public long HWhID;
        public long HBillingID;
        public long HFormulaID;
    }
}
