/*
 * Holds one building record as public fields, with HItemID first and a plain long HCollectID that
 * nothing here validates.
 */
namespace Model
{
    /// <summary>
    /// 楼号设置
    /// </summary>
    public class ClsGy_Building_Model
    {
        public long HItemID;
        public string HNumber;
        public string HName;
        public string HShortNumber;
        public long HParentID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public string HHelpCode;
        public long HCollectID;
    }
}
