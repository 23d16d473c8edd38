/*
 * Has the same fields as the two other price-line models, but every date is a string, including
 * the validity range and the make and check stamps, so nothing here parses or orders those dates.
 */
namespace Model
{
    public class ClsGy_MatePriceProperty_Model
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HRelationID;
        public long HUnitID;
        public float HBeginQty;
        public float HEndQty;
        public long HCurID;
        public string HType;
        public double HPrice;
        public string HBeginDate;
        public string HEndDate;
        public bool HUsed;
        public string HRemark;
        public string HMaker;
        public string HMakeDate;
        public string HChecker;
        public string HCheckDate;
    }
}
