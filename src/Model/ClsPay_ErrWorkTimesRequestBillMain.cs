/*
 * Holds a request header that combines planning data with source-bill link fields and the shared
 * bill, check-flow and audit fields. The planning data covers employee, work type, department,
 * group, manager, material and unit IDs, planned quantity, times and a begin and end DateTime. It
 * has no logic, and no field is derived from another.
 */
using System;

namespace Model
{
    /// <summary>
    /// 异常工时申请单主表
    /// </summary>
    public class ClsPay_ErrWorkTimesRequestBillMain
    {
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HCheckFlowID;
        public long HEmpID;
        public long HWorkTypeID;
        public long HDeptID;
        public long HGroupID;
        public long HMangerID;
        public long HMaterID;
        public long HUnitID;
        public double HPlanQty;
        /// <summary>
        /// Nothing here derives HTimes from the span between HBTimes and HETimes, so the two can
        /// disagree unless a caller sets both.
        /// </summary>
        public double HTimes;
        public DateTime HETimes;
        public DateTime HBTimes;
        public string HPlanMan;
        public string HExplanation;
        public string HInnerBillNo;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public double HRelationQty;
        public double HRelationMoney;
        public long HInterID;
        /// <summary>
        /// HPayMoney and HRelPay are float, while HPlanQty, HTimes and the relation fields are
        /// double.
        /// </summary>
        public float HPayMoney;
        public float HRelPay;
        public string HBillType;
        public string HBillSubType;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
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
    }
}
