/*
 * Carries only an item ID, number, name, address and bar code, without the parent, level, flag or
 * remark fields of the other code lists.
 */
namespace Model
{
    /// <summary>
    /// 机台设置
    /// </summary>
    public class ClsGy_Item30JiTai_Model
    {
        public long HItemID;
        public string HNumber;
        public string HName;
        public string HAddress;
        public string HBarCode;
    }
}
