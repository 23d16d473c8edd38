/*
 * Holds one header of a scheduling dispatch bill as public mutable fields with no behaviour. It
 * carries each linked entity both as a long id and as a string number, such as HDeptID and
 * HDeptNumber, and nothing here keeps each pair in step. The planned and last begin and end dates,
 * and the work, ready and split quantities, are all stored values, not computed ones.
 */
using System;

namespace Model
{
    /// <summary>
    /// 排程派工单主表
    /// </summary>
    public class ClsSc_WorkBillAutoSortBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HICMOStatus;
        public long HDeptID;
        public string HDeptNumber;
        public long HMaterID;
        public string HMaterNumber;
        public long HSourceID;
        public string HSourceNumber;
        public long HUnitID;
        public string HUnitNumber;
        public long HWorkerID;
        public string HWorkerNumber;
        public long HGroupID;
        public string HGroupNumber;
        /// <summary>
        /// HYX is a string here but a long in the planning header, so copying between the two needs
        /// a parse or a ToString.
        /// </summary>
        public string HYX;
        public double HWorkQty;
        public double HWorkTimes;
        public double HReadyQty;
        /// <summary>
        /// Neither pair of begin and end dates is checked for order; when unset, they read as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public DateTime HLastBeginDate;
        public DateTime HLastEndDate;
        public double HPlanQty;
        public long HProcID;
        public double HProdTimes;
        public double HRelationQty;
        public bool HKTQ;
        public double HOrderNeedQty;
        public double HReadyTimes;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public long HICMOInterID;
        public string HICMOBillNo;
        public DateTime HOrderCommitDate;
        public long HProcPlanInterID;
        public long HProcPlanEntryID;
        public string HProcPlanBillNo;
        public string HSeOrderBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        /// <summary>
        /// HSplitPlanQty and HSplitRelationQty are not derived from HPlanQty or HRelationQty here.
        /// </summary>
        public double HSplitPlanQty;
        public double HSplitRelationQty;
        public string HSplitNO;
        public bool HLocked;
        public double HSourceQty;
        public long HWorkShopID;
        public string Horderlev;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public int HBillStatus;
        public string HBillType;
        public string HBillSubType;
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
        public long HRelationInterID;
        /// <summary>
        /// HHangUp, like HLocked and HKTQ, is a plain bool that reads false until set.
        /// </summary>
        public bool HHangUp;
    }
}
