/*
 * Holds one record as public fields with no methods. Unset strings are null and numbers are 0.
 */
namespace Model
{
    /// <summary>
    /// 订单等级设置
    /// </summary>
    public class ClsGy_OrderLev_Model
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
        /// <summary>
        /// HYX is a short, so it only holds values from -32768 to 32767.
        /// </summary>
        public short HYX;
        public long HItemID;
    }
}
