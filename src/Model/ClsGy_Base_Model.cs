/*
 * Other models here repeat these three fields instead of deriving from this class.
 */
namespace Model
{
    /// <summary>
    /// 基础资料的公共字段(内码、代码、名称)
    /// </summary>
    public class ClsGy_Base_Model
    {
        public long HItemID;
        public string HNumber;
        public string HName;
    }
}
