/*
 * Holds one record as public fields with no behaviour. HPropertyTypeID is a plain long, and no
 * link to any other record is checked here.
 */
namespace Model
{
    /// <summary>
    /// 辅助属性设置
    /// </summary>
    public class ClsGy_Property_Model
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
        public long HPropertyTypeID;
        public long HItemID;
        public string HBarCode;
    }
}
