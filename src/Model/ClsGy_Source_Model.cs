/*
 * Holds one record in public fields with no behaviour.
 */
namespace Model
{
    /// <summary>
    /// 生产资源设置
    /// </summary>
    public class ClsGy_Source_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public string HType;
        public long HRelationID;
        public long HCenterID;
        public long HEquipFileID_K3;
        public long HDeptID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HProcID;
        /// <summary>
        /// The time fields are independent doubles; nothing here checks HWorkTimes against
        /// HMaxWorkTimes or combines it with HOverTimes.
        /// </summary>
        public double HOverTimes;
        public double HWorkTimes;
        public double HMaxWorkTimes;
        public double HMinAdd;
        public long HClassCount;
        public long HGroupID;
        /// <summary>
        /// HGroupID and HGroupK3ID are separate longs, each defaulting to 0.
        /// </summary>
        public long HGroupK3ID;
        public long HItemID;
        public string HBarCode;
    }
}
