/*
 * Pairs a long HCusID with a string HUserID; HUserID is text, not a long id.
 */
namespace Model
{
    public class ClsGy_UserCustomerRelation_Model
    {
        public long HCusID;
        public string HUserID;
    }
}
