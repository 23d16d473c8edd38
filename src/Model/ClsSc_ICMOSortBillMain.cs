/*
 * Header record that owns its detail rows: DetailColl is created with each instance, so it is an
 * empty list rather than null until rows are added or the field is reassigned. The rows are
 * ClsSc_ICMOSortBillSub objects, and nothing here copies HInterID into them, so callers keep that
 * link. HYear, HPeriod and HYX are int here, while every other record in this namespace with HYear
 * uses long.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    public class ClsSc_ICMOSortBillMain
    {
        public long HRelationInterID;
        public int HYear;
        public int HPeriod;
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HDeptID;
        public long HMaterID;
        public long HGroupID;
        public long HWorkerID;
        public long HUnitID;
        public long HSourceID;
        public string HSplitNo;
        public int HYX;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        /// <summary>
        /// HPlanQty, HSplitPlanQty, HSplitRelationQty and HRelationQty are independent doubles;
        /// nothing here keeps the split figures within the plan total.
        /// </summary>
        public double HPlanQty;
        public double HSplitPlanQty;
        public double HSplitRelationQty;
        public double HRelationQty;
        public bool HKTQ;
        public double HReadyTimes;
        public string HRemark;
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
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        /// <summary>
        /// Because this is a public field, any caller can replace the list or set it to null, and
        /// code that iterates it depends on it staying assigned.
        /// </summary>
        public List<ClsSc_ICMOSortBillSub> DetailColl = new List<ClsSc_ICMOSortBillSub>();
    }
}
