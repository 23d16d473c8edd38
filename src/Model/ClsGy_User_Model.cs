/*
 * Holds just three public fields: HItemID as long, and HNumber and HName as strings.
 */
namespace Model
{
    /// <summary>
    /// 用户设置
    /// </summary>
    public class ClsGy_User_Model
    {
        public long HItemID;
        public string HNumber;
        public string HName;
    }
}
