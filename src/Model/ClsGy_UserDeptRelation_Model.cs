/*
 * Pairs HDeptID with HUserID; a new instance holds 0 and null.
 */
namespace Model
{
    public class ClsGy_UserDeptRelation_Model
    {
        public long HDeptID;
        public string HUserID;
    }
}
