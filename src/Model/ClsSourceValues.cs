/*
 * Wraps a single public long, iSourceID, which defaults to zero.
 */
namespace Model
{
    public class ClsSourceValues
    {
        public long iSourceID;
    }
}
