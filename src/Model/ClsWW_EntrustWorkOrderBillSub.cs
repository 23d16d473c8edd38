/*
 * Holds one detail row as public fields. Quantities such as HQty, HOutQty and HInQty are
 * independent doubles that nothing here reconciles with one another.
 */
using System;

namespace Model
{
    /// <summary>
    /// 委外加工单明细
    /// </summary>
    public class ClsWW_EntrustWorkOrderBillSub
    {
        public long HInterID;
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
        public string HOrderBillNo;
        public string HLeftMater;
        public string HMaterLenModel;
        public double HMaterQty;
        public long HMaterID;
        public long HProcID;
        public double HQty;
        public string HEntrustType;
        public string HNextProcName;
        public double HPrice;
        public double HOutQty;
        public double HInQty;
        /// <summary>
        /// HInDate and HBackSupDate are non-nullable DateTime values, so a row that is never given
        /// these dates still carries DateTime.MinValue.
        /// </summary>
        public DateTime HInDate;
        public DateTime HBackSupDate;
        public string HWorkProcFlow;
    }
}
