/*
 * Holds one holiday entry whose HHolidayDate is a string, so no date parsing or ordering happens
 * here.
 */
namespace Model
{
    /// <summary>
    /// 节假日设置
    /// </summary>
    public class ClsGy_Holiday_Model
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
        public string HHolidayDate;
        public long HItemID;
    }
}
