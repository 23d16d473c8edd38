/*
 * Holds a caption, day, week, time and several quantity, difference and rate figures, every one as
 * a string. Numbers therefore arrive preformatted and need parsing before any arithmetic.
 */
namespace Model
{
    public class ClsSc_WorkProcInfoBoard
    {
        public string HCaption;
        public string HDay;
        public string HWeek;
        public string HTime;
        public string HUnitPlanQty;
        public string HUnitQty;
        public string HUnitDiff;
        public string HUnitBadCount;
        public string HSumBadCount;
        public string HBadRate;
        public string HBillNo;
        public string HMaterModel;
        public string HSumPlanQty;
        public string HSumQty;
        public string HRemark;
    }
}
