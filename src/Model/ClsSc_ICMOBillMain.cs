/*
 * Header record of public fields with no behaviour. Most references come as a long ID beside a
 * string number (dept, employee, customer, center, material, unit), and nothing here keeps each
 * pair in step. Schedule dates such as HPlanBeginDate are DateTime, while the audit stamps from
 * HUpDateDate onward are plain strings, so their format is whatever the writer supplies.
 */
using System;

namespace Model
{
    /// <summary>
    /// 生产任务单主表
    /// </summary>
    public class ClsSc_ICMOBillMain
    {
        public string HBillNo;
        public string HSeOrderBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public long HDeptID;
        public string HDeptNumber;
        public long HEmpID;
        public string HEmpNumber;
        public long HCusID;
        public string HCusNumber;
        public long HCenterID;
        public string HCenterNumber;
        public long HMaterID;
        public string HMaterNumber;
        public long HUnitID;
        public string HUnitNumber;
        public long HBomID;
        public long HRoutingInterID;
        public string HBomNumber;
        public string HOrderProcNo;
        public DateTime HDate;
        public DateTime HPlanBeginDate;
        public DateTime HPlanEndDate;
        public DateTime HBeginDate;
        public DateTime HEndDate;
        public int HLevNum;
        /// <summary>
        /// HReadyQty is a long while HPlanQty is a double, so copying a plan figure such as 2.7
        /// into it needs an explicit cast, which truncates to 2.
        /// </summary>
        public long HReadyQty;
        public double HPlanQty;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public string HUpDater;
        public string HUpDateDate;
        public double HRelationQty;
        public long HInterID;
        public string HMaker;
        public string HMakeDate;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
