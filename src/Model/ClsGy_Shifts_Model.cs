/*
 * Holds the common fields plus begin and end times as strings and HWorkTimes as a float; nothing
 * here computes HWorkTimes from the two times, so they can disagree.
 */
namespace Model
{
    /// <summary>
    /// 班次设置
    /// </summary>
    public class ClsGy_Shifts_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HDeptID;
        public string HBeginTimes;
        public string HEndTimes;
        public float HWorkTimes;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HItemID;
    }
}
