/*
 * Holds one equipment entry with two float amounts. A float keeps about seven digits, so 123456.78
 * is stored close to 123456.8.
 */
namespace Model
{
    /// <summary>
    /// 设备设置
    /// </summary>
    public class ClsGy_EquipMent_Model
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
        public float HMadeMoney;
        public float HStdPay;
        public long HItemID;
    }
}
