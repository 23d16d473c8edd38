/*
 * Links a cost item ID to an account ID, with HDebitOrCredit kept as free text.
 */
namespace Model
{
    public class ClsGy_CostItemAccount_Model
    {
        public long HCostItemID;
        public long HAccountID;
        public string HDebitOrCredit;
    }
}
