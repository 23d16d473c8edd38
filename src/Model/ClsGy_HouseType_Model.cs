/*
 * Holds one house-type entry whose HArea is a double, which keeps fractional areas to about
 * fifteen significant digits.
 */
namespace Model
{
    /// <summary>
    /// 户型设置
    /// </summary>
    public class ClsGy_HouseType_Model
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
        public double HArea;
        public long HItemID;
    }
}
