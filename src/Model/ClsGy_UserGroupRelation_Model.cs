/*
 * Same shape as the other user relation classes, pairing HGroupID with HUserID.
 */
namespace Model
{
    public class ClsGy_UserGroupRelation_Model
    {
        public long HGroupID;
        public string HUserID;
    }
}
