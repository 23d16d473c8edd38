/*
 * Holds one detail row as public fields. HCBM and HTotalBales are strings and HNetWeight and
 * HGrossWeight are doubles; nothing here checks that the net weight stays at or below the gross
 * weight.
 */
using System;

namespace Model
{
    /// <summary>
    /// 报关箱单明细
    /// </summary>
    public class ClsXs_CustomsPackBillSub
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
        public long HMaterID;
        public long HUnitID;
        public string HSPEC;
        public string HDescription;
        public string HCBM;
        /// <summary>
        /// Named HTotalBales here but HTotalBalesLoaded in ClsXs_ClearCustPackBillSub.
        /// </summary>
        public string HTotalBales;
        public double HNetWeight;
        public double HGrossWeight;
    }
}
