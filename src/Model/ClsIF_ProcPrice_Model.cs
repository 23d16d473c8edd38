/*
 * Declares a public class with no fields or methods; an instance holds no state of its own.
 */
namespace Model
{
    public class ClsIF_ProcPrice_Model
    {
    }
}
