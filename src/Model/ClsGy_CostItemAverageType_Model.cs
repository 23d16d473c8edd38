/*
 * Ties a cost item ID to an average type ID, plus two unchecked text fields.
 */
namespace Model
{
    public class ClsGy_CostItemAverageType_Model
    {
        public long HCostItemID;
        public long HAverageTypeID;
        public string HWIPFlag;
        public string HProcName;
    }
}
