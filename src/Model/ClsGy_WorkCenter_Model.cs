/*
 * Holds one record with both HDeptID and HDeptNumber; the two are stored separately, so nothing
 * keeps them in step.
 */
namespace Model
{
    /// <summary>
    /// 工作中心设置
    /// </summary>
    public class ClsGy_WorkCenter_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public string HDeptNumber;
        public double HWorkTimes;
        public long HQty;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HDeptID;
        public string HBarCode;
        public long HProcID;
        /// <summary>
        /// HDayMoney and HWorkTimes are double, unlike the float amounts in other classes here.
        /// </summary>
        public double HDayMoney;
        public long HItemID;
    }
}
