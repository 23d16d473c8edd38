/*
 * Holds the header of one bill as public fields: number, date, period, remark, employee and
 * department IDs, material, aux-property and unit IDs, batch number and a planned quantity, then
 * type, status, check-flow IDs and the action name and date strings. Only HDate is a DateTime;
 * every other date is a string defaulting to null.
 */
using System;

namespace Model
{
    /// <summary>
    /// 倒箱单主表
    /// </summary>
    public class ClsKF_ChangeBoxBillMain
    {
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HEmpID;
        public long HDeptID;
        public long HMaterID;
        public long HAuxPropID;
        public long HUnitID;
        public string HBatchNo;
        /// <summary>
        /// HPlanQty is a double defaulting to 0; nothing here rejects negative or zero values.
        /// </summary>
        public double HPlanQty;
        public long HInterID;
        public string HBillType;
        public string HBillSubType;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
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
        /// <summary>
        /// HCloseType is a bool that defaults to false, independent of HCloseDate and HCloseMan.
        /// </summary>
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
