/*
 * Pairs HEmpID with HUserID; a new instance holds 0 and null.
 */
namespace Model
{
    public class ClsGy_UserEmployeeRelation_Model
    {
        public long HEmpID;
        public string HUserID;
    }
}
