/*
 * Declares an empty class with no fields or methods.
 */
namespace Model
{
    public class ClsOA_WorkLinkBillSub2
    {
    }
}
