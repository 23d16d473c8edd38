/*
 * Plain public-field record with no logic or validation.
 */
namespace Model
{
    public class ClsGy_WorkType_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public string HForEmp;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        /// <summary>
        /// HPayMoney and HDayMoney are float, which keeps about seven significant digits: 123456.78
        /// is stored as 123456.78125.
        /// </summary>
        public float HPayMoney;
        public float HDayMoney;
        public long HItemID;
    }
}
