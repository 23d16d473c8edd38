/*
 * Holds one price-change request row, with HOldPrice and the requested HPrice side by side over an
 * HBeginDate to HEndDate range. Unlike most detail rows it has no HMoney or HRelationMoney field,
 * and nothing here checks that the begin date precedes the end date.
 */
using System;

namespace Model
{
    /// <summary>
    /// 采购单价变更申请单明细
    /// </summary>
    public class ClsCg_PORequestPriceBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public string HCloseMan;
        public bool HCloseType;
        public string HRemark;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public double HOldPrice;
        public double HPrice;
        public DateTime HBeginDate;
        public DateTime HEndDate;
    }
}
