/*
 * Holds one care-item record as public fields, with the shared base-data block only.
 */
namespace Model
{
    /// <summary>
    /// 关怀项目设置
    /// </summary>
    public class ClsGy_CareFor_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HItemID;
    }
}
