/*
 * Holds one detail row of a process report as public fields with no logic. It shares the quantity,
 * price, money, secondary-unit, pay, source and relation fields of ClsSc_ProcExchReportSub and
 * adds HOutMoney, HOutPrice and HBatchNo. It lacks HBillNo_bak, HEntryCloseDate, HWeight, HRate
 * and the HWWOrder and HProcExch fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 工序汇报单明细
    /// </summary>
    public class ClsSc_ProcessReportSub
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public string HMaterNumber;
        public long HProcID;
        public string HProcNumber;
        public long HEmpID;
        public string HEmpNumber;
        public long HSourceID;
        public DateTime HRelBeginDate;
        public DateTime HRelEndDate;
        public float HTimes;
        public double HQty;
        public double HCheckQty;
        public float HBadCount;
        public float HWasterQty;
        public float HWasterQty2;
        public double HPrice;
        /// <summary>
        /// HMoney and HOutMoney are float while HQty and HPrice are double, so money computed from
        /// them needs a (float) cast, which turns 12345.67 into 12345.669921875.
        /// </summary>
        public float HMoney;
        public float HOutMoney;
        public float HOutPrice;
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
        /// <summary>
        /// HPayMentQty, HOtherDeduct and HRelPay are independent floats, and the class does not
        /// compute HRelPay from the others.
        /// </summary>
        public float HPayMentQty;
        public float HOtherDeduct;
        public float HRelPay;
        public string HBatchNo;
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
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
        public string HCloseMan;
        public bool HCloseType;
        public string HRemark;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
