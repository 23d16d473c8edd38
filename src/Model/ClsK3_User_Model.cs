/*
 * Carries an ID, number and name in public fields with no logic.
 */
namespace Model
{
    /// <summary>
    /// K3用户设置
    /// </summary>
    public class ClsK3_User_Model
    {
        public long HItemID;
        public string HNumber;
        public string HName;
    }
}
