/*
 * Holds one detail row as public fields. Unlike in the header, HNetWeight and HGrossWeight are
 * doubles here, and HMoney is stored as given rather than derived from HPrice.
 */
using System;

namespace Model
{
    /// <summary>
    /// 清关发票明细
    /// </summary>
    public class ClsXs_ClearCustInvoiceBillSub
    {
        public long HInterID;
        /// <summary>
        /// HBillNo_bak is a plain string that no code here reads or sets.
        /// </summary>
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
        public long HMaterID;
        public long HUnitID;
        public string HSPEC;
        public string HDescription;
        public double HNetWeight;
        public double HGrossWeight;
        public double HPrice;
        public double HMoney;
    }
}
