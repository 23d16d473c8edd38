/*
 * Pairs HSupID with HUserID; duplicate pairs are not prevented here.
 */
namespace Model
{
    public class ClsGy_UserSupplierRelation_Model
    {
        public long HSupID;
        public string HUserID;
    }
}
