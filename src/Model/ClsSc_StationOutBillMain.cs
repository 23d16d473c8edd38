/*
 * Holds one header of a station-out record as public mutable fields with no behaviour. Alongside
 * output and defect quantities, it carries up to five employee ids, a price rate, price and money,
 * and a process-number pair, none of which is computed or cross-checked here.
 */
using System;

namespace Model
{
    /// <summary>
    /// 出站记录表主表
    /// </summary>
    public class ClsSc_StationOutBillMain
    {
        public long HInterID;
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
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
        public long HMainSourceInterID;
        public string HMainSourceBillNo;
        public double HBadPNL;
        public long HSupID;
        public double HQty;
        public double HPieceQty;
        /// <summary>
        /// HPriceRate, HPrice and HMoney are independent doubles; HMoney is not computed from the
        /// others in this class.
        /// </summary>
        public double HPriceRate;
        public double HPlanPieceQty;
        public double HBadCount;
        public double HWasterQty;
        public double HPrice;
        public double HMoney;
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
        public long HPayProcID;
        public double HICMOQty;
        public double HPlanQty;
        public double HDSQty;
        public double HChongQty;
        public DateTime HStationOutTime;
        public long HSourceID;
        public long HGroupID;
        public long HDeptID;
        /// <summary>
        /// HEmpID through HEmpID5 are fixed slots. An unused slot reads as 0, and a sixth employee
        /// has no place without a new field.
        /// </summary>
        public long HEmpID;
        public long HEmpID2;
        public long HEmpID3;
        public long HEmpID4;
        public long HEmpID5;
        public string HReportType;
        public string HBarCode;
        public string HAddr;
        public string HBarCodeMaker;
        public DateTime HBarCodeMakeDate;
        public string HSourceName;
        public long HCenterID;
        /// <summary>
        /// HProcNo is an int here while the other station bills use long, so assigning one of
        /// theirs needs an explicit cast.
        /// </summary>
        public int HProcNo;
        public string HOrderProcNO;
        public bool HLastSubProc;
        /// <summary>
        /// HWorkTimes is a float and keeps about seven significant digits, fewer than the double
        /// quantities around it.
        /// </summary>
        public float HWorkTimes;
        public string HMouldNum;
        public long HQCCheckID;
        public string HSourceNameList;
    }
}
