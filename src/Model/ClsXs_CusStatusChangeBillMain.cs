/*
 * Holds one header record as public fields with no behaviour. HOldStatus and HNewStatus are free
 * strings, so nothing here limits them to a set of values or requires them to differ.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户状态变更单主表
    /// </summary>
    public class ClsXs_CusStatusChangeBillMain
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
        /// <summary>
        /// HCusID, HEmpID and HDeptID default to 0 when unassigned, and that cannot be told apart
        /// from an assigned 0.
        /// </summary>
        public string HOldStatus;
        public long HCusID;
        public long HEmpID;
        public long HDeptID;
        public string HNewStatus;
        public string HReason;
    }
}
