/*
 * Unlike the other user relation classes, also carries an HItemID long.
 */
namespace Model
{
    public class ClsGy_UserMaterRelation_Model
    {
        public long HMaterID;
        public string HUserID;
        public long HItemID;
    }
}
