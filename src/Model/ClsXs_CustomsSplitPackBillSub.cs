/*
 * Holds one detail row as public fields. HCBM, HBALE, HTare and HVGM are strings while the
 * weights, HPrice and HMoney are doubles, and no field is computed from or checked against
 * another.
 */
using System;

namespace Model
{
    /// <summary>
    /// 报关分箱单明细
    /// </summary>
    public class ClsXs_CustomsSplitPackBillSub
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
        /// <summary>
        /// HPONO and HContainerNo are stored on each row, so rows under one header can carry
        /// different values.
        /// </summary>
        public string HPONO;
        public string HContainerNo;
        public string HSPEC;
        public double HNetWeight;
        public double HGrossWeight;
        public double HPrice;
        public double HMoney;
        public string HCBM;
        public string HBALE;
        public string HTare;
        public string HVGM;
    }
}
