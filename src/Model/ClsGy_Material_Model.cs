/*
 * Carries one record as public fields only, with no constructor, methods or validation, so each
 * value is whatever the caller assigns. Reference fields start as null, numeric fields as 0 and
 * flags as false. Fields, not properties, so no logic runs when a value is read or written.
 */
namespace Model
{
    /// <summary>
    /// 物料设置
    /// </summary>
    public class ClsGy_Material_Model
    {
        public long HItemID;
        public string HNumber;
        public string HName;
        public string HModel;
        /// <summary>
        /// HUnitID, HUnitNumber and HUnitName are assigned separately, and nothing in this class
        /// keeps them consistent with each other.
        /// </summary>
        public long HUnitID;
        public string HUnitNumber;
        public string HUnitName;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public string HHelpCode;
        public long HMaterClsID;
        public long HMaterTypeID;
        public long HUnitGroupID;
        public long HWhID;
        public long HRoutingID;
        public long HBomID;
        public long HSecUnitID;
        /// <summary>
        /// The rate, stock and price fields from here on are double, so binary rounding applies.
        /// For example, 0.1 + 0.2 gives 0.30000000000000004, which matters when these values are
        /// compared or summed.
        /// </summary>
        public double HSecUnitRate;
        public double HHighStock;
        public double HLowStock;
        public double HSafeStock;
        public double HOrderPrice;
        public double HSalePrice;
        public double HKeepDays;
        public double HPlanPrice;
        public double HstdPrice;
        /// <summary>
        /// HQtyMin and HQtyMax are independent doubles, and no code here keeps one below the other.
        /// </summary>
        public double HQtyMin;
        public double HQtyMax;
        public string HVersion;
        public string HEngName;
        public string HEngModel;
        public long HPropertyTypeID;
        public long HSPGroupID;
        public long HSPID;
        public string HSubjoin;
        public string HSubjoin2;
        public string HColor;
        public string HBarCode;
        public string HPicNo;
    }
}
