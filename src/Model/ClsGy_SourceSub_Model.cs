/*
 * Holds the common fields plus type, link ids and HBarCode; it mirrors much of ClsGy_Source_Model
 * but has HSourceID where that class has HRelationID and HDeptID.
 */
namespace Model
{
    /// <summary>
    /// 生产子资源设置
    /// </summary>
    public class ClsGy_SourceSub_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public string HType;
        public long HSourceID;
        public long HCenterID;
        public long HEquipFileID_K3;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HProcID;
        public string HBarCode;
        public long HItemID;
    }
}
