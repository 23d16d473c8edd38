/*
 * Holds one detail row of a quality report as plain public fields with no constructor or logic, so
 * a new instance starts with every number at zero, every string null, HCloseType false and
 * HEntryCloseDate at DateTime.MinValue. Callers fill and read the fields directly, and nothing
 * here validates or links them.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序流转卡质量汇报单明细
    /// </summary>
    public class ClsSc_ProcExchQualityReportSub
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
        public long HProcID;
        public string HProcNumber;
        public long HMaterID;
        public string HMaterNumber;
        public long HEmpID;
        public string HEmpNumber;
        public long HGroupID;
        public string HGroupNumber;
        public long HSourceID;
        public string HBadBarCode;
        public long HBadReasonID;
        /// <summary>
        /// HBadCount, HBadPrirce and HBadMoney are float, with about seven significant digits, so a
        /// money value of 12345.67 is stored as 12345.669921875. The class never recomputes
        /// HBadMoney from the other two.
        /// </summary>
        public float HBadCount;
        public float HBadPrirce;
        public float HBadMoney;
        public long HCheckEmpID;
        public long HProcExchReportInterID;
        public long HProcExchReportEntryID;
        public string HProcExchReportBillNo;
        public long HICMOInterID;
        public string HICMOBillNo;
        public long HWWOrderInterID;
        public long HWWOrderEntryID;
        public string HWWOrderBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        public long HProcExchInterID;
        public long HProcExchEntryID;
        public string HProcExchBillNo;
    }
}
