/*
 * Holds one detail row of a rework process card as public fields with no logic, covering planned
 * and actual dates, float timing values, HOutPrice and HOutMoney. HOutMoney is not derived here. A
 * caller that computes it from HQty, a double, must cast to float, so 12345.67 would be stored as
 * 12345.669921875.
 */
using System;

namespace Model
{
    /// <summary>
    /// 返工工序流转卡明细
    /// </summary>
    public class ClsSc_ProcessExchangeBackBillSub
    {
        public long HInterID;
        public string HBillNo_bak;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
        public long HProcNo;
        public long HProcID;
        public string HProcNumber;
        public string HWorkRemark;
        public long HCenterID;
        public long HDeptID;
        public string HDeptNumber;
        public long HGroupID;
        public string HGroupNumber;
        public long HWorkerID;
        public string HWorkerNumber;
        public long HSourceID;
        public double HQty;
        public string HTimeUnit;
        public float HPlanWorkTimes;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public DateTime HRelBeginDate;
        public DateTime HRelEndDate;
        public float HReadyTime;
        public float HQueueTime;
        public float HMoveTime;
        public float HBeginDayQty;
        public float HBeginFixQty;
        public float HFixWorkDays;
        public float HTrunWorkDays;
        public float HReadyTimes;
        public float HMyWorkDays;
        public float HOutPrice;
        public float HOutMoney;
        /// <summary>
        /// HLastProc and HFstProc are strings rather than bools, and this class sets no allowed
        /// values for them.
        /// </summary>
        public string HLastProc;
        public string HFstProc;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HWWOrderInterID;
        public long HWWOrderEntryID;
        public string HWWOrderBillNo;
        /// <summary>
        /// HBackProc defaults to false on a new row.
        /// </summary>
        public bool HBackProc;
    }
}
