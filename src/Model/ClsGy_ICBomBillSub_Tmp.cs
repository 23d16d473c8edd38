/*
 * Holds a staging BOM detail line that repeats the material number, name and model and the unit
 * name next to their IDs. HAuxQty and HScrap are doubles, and the source-bill links match those on
 * the main detail line.
 */
namespace Model
{
    public class ClsGy_ICBomBillSub_Tmp
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public string HMaterNumber;
        public string HMaterName;
        public string HMaterModel;
        public long HUnitID;
        public long HWHID;
        public long HSPID;
        public string HUnitName;
        public long HUnitGroupID;
        public double HAuxQty;
        public double HScrap;
        public long HMaterType;
        public string HNote;
        public long HMaterGroupID;
        public string HChartNumber;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
