/*
 * Groups the values of one detail row as public mutable fields with no logic or cross-field
 * checks. Unset numbers read 0, strings null, HCloseType false and HEntryCloseDate
 * DateTime.MinValue.
 */
using System;

namespace Model
{
    public class ClsSc_MouldStockBillSub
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
        public long HPropertyID;
        public long HSecUnitID;
        /// <summary>
        /// A float, unlike the double quantity, price and money fields that follow.
        /// </summary>
        public float HSecUnitRate;
        public long HUnitID;
        public double HQtyMust;
        public double HQty;
        public double HPrice;
        public double HMoney;
        public long HWHID;
        public long HSCWHID;
        public long HSPID;
        public long HSCSPID;
        public long HSPGroupID;
        public string HBatchNo;
        public double HDesignLife;
        public double HLeaveLife;
        public double HUseLife;
        public double HUseLifeQty;
        /// <summary>
        /// HNewLifeQty, HNowLife and HInitDesignLife are float while HUseLife and HUseLifeQty are
        /// double, so copying between them can lose digits: 123456789 stored in a float reads back
        /// as 123456792.
        /// </summary>
        public float HNewLifeQty;
        public string HNewModel;
        /// <summary>
        /// These descriptive fields are strings, so numeric readings kept in them are stored as
        /// text and not range-checked.
        /// </summary>
        public string HWallThickness;
        public string HHardness;
        public string HLastProdModel;
        public string HDiameter;
        public string HBackFlag;
        public string HNowModel;
        public float HNowLife;
        public long HMouldType;
        public string HInitModel;
        public float HInitDesignLife;
        public long HLifeUnitID;
        public string HBarCode;
        public double HQtyRel;
        /// <summary>
        /// Each HPOOrder and HSeOrder group pairs two long fields with a bill-number string;
        /// nothing here keeps the three in step.
        /// </summary>
        public long HPOOrderInterID;
        public long HPOOrderEntryID;
        public string HPOOrderBillNo;
        public long HSeOrderInterID;
        public long HSeOrderEntryID;
        public string HSeOrderBillNo;
    }
}
