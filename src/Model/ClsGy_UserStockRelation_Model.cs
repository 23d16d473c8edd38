/*
 * Pairs a long HWHID with a text HUserID, with no checks on either.
 */
namespace Model
{
    public class ClsGy_UserStockRelation_Model
    {
        public long HWHID;
        public string HUserID;
    }
}
