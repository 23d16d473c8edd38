/*
 * Links a material ID to HSPID, HSPGroupID and a department ID. It also holds a double quantity, a
 * stop flag, and maker and checker stamps kept as strings.
 */
namespace Model
{
    public class ClsGy_MaterStockPlace_Model
    {
        public long HMaterID;
        public long HSPID;
        public long HSPGroupID;
        public long HDeptID;
        public double HQty;
        public bool HStopflag;
        public string HRemark;
        public string HMaker;
        public string HMakeDate;
        public string HChecker;
        public string HCheckDate;
    }
}
