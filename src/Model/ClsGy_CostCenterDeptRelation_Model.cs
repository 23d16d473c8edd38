/*
 * Pairs a cost center with a department, each kept as both a long ID and a string number, and the
 * caller sets all four.
 */
namespace Model
{
    public class ClsGy_CostCenterDeptRelation_Model
    {
        public long HCostCenterID;
        public string HCostCenterNumber;
        public long HDeptID;
        public string HDeptNumber;
    }
}
