/*
 * Holds one row in public fields: bill, barcode, source and relation references, material,
 * process, warehouse and stock-place IDs, quantities, batch and address text, plus a red/blue flag
 * and an audit flag. Nothing here derives or validates any value, and unset IDs and quantities
 * read as 0.
 */
namespace Model
{
    public class ClsKF_PonderationBillMain_Audit_Temp
    {
        public long HInterID;
        public string HBillType;
        public string HBarCode;
        public double HQtyMust;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public string HBillNo;
        public long HMaterID;
        public long HAuxPropID;
        public long HProcID;
        public long HWhID;
        public long HSCWHID;
        public long HStockPlaceID;
        public long HOutStockPlaceID;
        public long HGroupID;
        /// <summary>
        /// HQty, HQtyMust and HPieceQty are separate doubles; nothing here keeps them consistent.
        /// </summary>
        public double HQty;
        public double HPieceQty;
        public string HBatchNo;
        public string HAddr;
        public string HMaker;
        public long HRelationInterID;
        public long HRelationEntryID;
        public string HRelationBillNo;
        public bool HRedBlueFlag;
        public long HItemID;
        /// <summary>
        /// HAuditFlag is a bool defaulting to false until a caller sets it.
        /// </summary>
        public bool HAuditFlag;
    }
}
