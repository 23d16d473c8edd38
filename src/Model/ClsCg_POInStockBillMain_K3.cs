/*
 * Declares an empty class with no members, so its instances hold no data.
 */
namespace Model
{
    public class ClsCg_POInStockBillMain_K3
    {
    }
}
