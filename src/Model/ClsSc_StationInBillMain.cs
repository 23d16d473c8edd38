/*
 * Holds one header of a station-in record as public mutable fields with no constructor or logic.
 * Numeric ids default to 0, strings to null and the three DateTime fields to DateTime.MinValue. An
 * unset station-in time therefore cannot be told apart from a real minimum date.
 */
using System;

namespace Model
{
    /// <summary>
    /// 进站记录表主表
    /// </summary>
    public class ClsSc_StationInBillMain
    {
        public string HBillNo;
        public long HYear;
        public long HPeriod;
        public int HBillStatus;
        public string HRemark;
        /// <summary>
        /// HPrintQty is a long held as data only; nothing in this class increments it.
        /// </summary>
        public long HPrintQty;
        public long HSupID;
        /// <summary>
        /// HQty and HPieceQty are separate doubles; neither is derived from the other.
        /// </summary>
        public double HQty;
        public double HPieceQty;
        public string HSourceName;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HProcPlanInterID;
        public long HProcPlanEntryID;
        public string HProcPlanBillNo;
        public long HProcExchInterID;
        public long HProcExchEntryID;
        public string HProcExchBillNo;
        public long HMaterID;
        public long HProcID;
        public double HICMOQty;
        public double HPlanQty;
        public DateTime HStationInTime;
        public long HSourceID;
        public long HGroupID;
        public long HDeptID;
        public long HEmpID;
        public string HReportType;
        public string HBarCode;
        public string HAddr;
        public string HBarCodeMaker;
        /// <summary>
        /// HProcNo is a long here but an int in the station-out header. Copying it there needs an
        /// explicit cast, and values above int.MaxValue wrap in unchecked code.
        /// </summary>
        public long HProcNo;
        public string HOrderProcNO;
        public long HInterID;
        public double HPrice;
        public double HMoney;
        public long HCenterID;
        public DateTime HDate;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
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
        public DateTime HBarCodeMakeDate;
    }
}
