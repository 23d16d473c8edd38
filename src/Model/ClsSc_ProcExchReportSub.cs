/*
 * Holds one detail row of a report bill as public fields with no behaviour, mixing double
 * quantities with float counts, prices and money. C# never converts double to float implicitly, so
 * code that sets a float field from double fields must cast, as in HMoney = (float)(HQty *
 * HPrice). No field is derived here, and HMoney, HBadMoney and HWasterMoney keep whatever a caller
 * assigns.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序流转卡汇报单明细
    /// </summary>
    public class ClsSc_ProcExchReportSub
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
        public long HSourceID;
        /// <summary>
        /// HRelBeginDate and HRelEndDate are non-nullable, so an unset pair reads as
        /// DateTime.MinValue, and nothing here requires the end to follow the beginning.
        /// </summary>
        public DateTime HRelBeginDate;
        public DateTime HRelEndDate;
        public float HTimes;
        public double HRate;
        public double HQty;
        public double HCheckQty;
        /// <summary>
        /// HBadCount, HWasterQty and HWasterQty2 are float, which holds whole counts exactly only
        /// up to 16777216, so 16777217 is stored as 16777216.
        /// </summary>
        public float HBadCount;
        public float HWasterQty;
        public float HWasterQty2;
        public double HWeight;
        public double HPrice;
        public float HMoney;
        public float HBadPrirce;
        public float HBadMoney;
        public float HWasterPrice;
        public float HWasterMoney;
        public float HQualityRate;
        public double HSecUnitQty1;
        public float HSecUnitRate1;
        public double HSecUnitQty2;
        public float HSecUnitRate2;
        public float HUsingQty;
        public float HSelfBadCount;
        public float HPreBadCount;
        public float HPayMentQty;
        public float HOtherDeduct;
        public float HRelPay;
        /// <summary>
        /// The five HOtherItem strings are free text, and no format is checked here.
        /// </summary>
        public string HOtherItem1;
        public string HOtherItem2;
        public string HOtherItem3;
        public string HOtherItem4;
        public string HOtherItem5;
        public string HPackType;
        public long HCheckEmpID;
        public long HProcPlanInterID;
        public long HProcPlanEntryID;
        public string HProcPlanBillNo;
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
