/*
 * Holds a bill header with the shared bill, check-flow and audit fields. It adds employee,
 * workshop, material, department, group, work type and manager IDs, and requested and actual time
 * totals. It also has source-bill link fields, type and status strings, planned quantity and
 * HAccDate, with no logic.
 */
using System;

namespace Model
{
    /// <summary>
    /// 异常工时派工单主表
    /// </summary>
    public class ClsPay_ErrWorkTimesSendBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
        public long HEmpID;
        public long HWorkShopID;
        public long HMaterID;
        public long HDeptID;
        public long HGroupID;
        public long HWorkTypeID;
        public long HMangerID;
        /// <summary>
        /// HSumRequestTimes and HSumRelTimes are stored values, and this class does not compute
        /// them from any detail rows.
        /// </summary>
        public double HSumRequestTimes;
        public double HSumRelTimes;
        public string HExplanation;
        public string HInnerBillNo;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public string HType;
        public string HPlanMan;
        public string HWorkShopEmp;
        /// <summary>
        /// HNowStatus and HType are strings, so their allowed values are set only by callers.
        /// </summary>
        public string HNowStatus;
        public double HPlanQty;
        /// <summary>
        /// HAccDate reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime HAccDate;
    }
}
