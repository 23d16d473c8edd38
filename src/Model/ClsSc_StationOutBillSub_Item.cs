/*
 * Declares an empty public class that has no fields or members and so holds no data.
 */
namespace Model
{
    public class ClsSc_StationOutBillSub_Item
    {
    }
}
