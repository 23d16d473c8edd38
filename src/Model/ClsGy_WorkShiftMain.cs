/*
 * Holds one record in public fields; unset numeric fields stay zero and strings stay null.
 */
namespace Model
{
    public class ClsGy_WorkShiftMain
    {
        public string HNumber;
        public string HName;
        public string HNote;
        public long HDeptID;
        public double HWorkTimes;
        public bool HStopflag;
        public string HRemark;
        public long HInterID;
    }
}
