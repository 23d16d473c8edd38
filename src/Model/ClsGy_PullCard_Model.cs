/*
 * Holds one record as public fields with no methods. HMaterID, HMaterNumber and HMaterDesc are
 * assigned separately and are not kept consistent here.
 */
namespace Model
{
    /// <summary>
    /// 拉动卡设置
    /// </summary>
    public class ClsGy_PullCard_Model
    {
        public string HNumber;
        public string HName;
        public string HHelpCode;
        public string HShortNumber;
        public long HParentID;
        public long HMaterID;
        public string HMaterNumber;
        public string HMaterDesc;
        /// <summary>
        /// HMinQty, HPullQty and HMaterType are ints, so each holds values from -2147483648 to
        /// 2147483647.
        /// </summary>
        public int HMinQty;
        public int HPullQty;
        public int HMaterType;
        public long HAreaID;
        public long HLevel;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public string HUseFlag;
        public long HItemID;
    }
}
