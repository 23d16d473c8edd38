/*
 * Gives a cost item a float HFixRate, which keeps about seven significant digits.
 */
namespace Model
{
    public class ClsGy_CostItemFixRate_Model
    {
        public long HCostItemID;
        public float HFixRate;
        public string HCountRemark;
        public string HProcName;
    }
}
