/*
 * Declares an empty public class with no fields or members, so its instances carry no data.
 */
namespace Model
{
    public class ClsSc_StationEntrustOutBillSub_Item
    {
    }
}
