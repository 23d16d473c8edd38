/*
 * Holds one record of four public fields. HStopflag starts as false.
 */
namespace Model
{
    /// <summary>
    /// 组织设置
    /// </summary>
    public class ClsGy_ORGANIZATIONS_Model
    {
        public bool HStopflag;
        public long HItemID;
        public string HNumber;
        public string HName;
    }
}
