/*
 * Holds one bill header as public fields with no logic, with the number and date first rather than
 * the year. It carries employee and department IDs, a string item name and model, double quantity,
 * volume and weight, an out date, HMainSource references, a reason, and the shared status and
 * action-stamp fields.
 */
using System;

namespace Model
{
    /// <summary>
    /// 物品放行单主表
    /// </summary>
    public class ClsOF_GoodsPassBillMain
    {
        public string HBillNo;
        public DateTime HDate;
        public long HYear;
        public long HPeriod;
        public string HRemark;
        public long HEmpID;
        public long HDeptID;
        public string HMaterName;
        public string HMaterModel;
        /// <summary>
        /// HQty, HVolume and HWeight are independent doubles, and no code here derives one from
        /// another.
        /// </summary>
        public double HQty;
        public double HVolume;
        public double HWeight;
        /// <summary>
        /// HOutComDate is a DateTime separate from HDate, and it reads DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime HOutComDate;
        public string HMainSourceBillType;
        public long HMainSourceInterID;
        public long HMainSourceEntryID;
        public string HMainSourceBillNo;
        public long HInterID;
        public string HReason;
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
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
