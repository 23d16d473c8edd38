/*
 * Holds one row in public fields with the same kinds of bill, barcode, source, relation, material,
 * warehouse and quantity data as ClsKF_PonderationBillMain_Audit_Temp, plus HMTONo, HSTOCKORGID
 * and HOWNERID, and without HAuditFlag. It has no logic, so a mapping between the two classes must
 * copy each field by name.
 */
namespace Model
{
    public class ClsKF_PonderationBillMain_Temp
    {
        public long HInterID;
        public string HBillNo;
        public string HBillType;
        public string HBarCode;
        public string HMaker;
        public long HSourceInterID;
        public long HSourceEntryID;
        public long HMaterID;
        public long HProcID;
        public long HWhID;
        public long HSCWHID;
        public long HStockPlaceID;
        public long HOutStockPlaceID;
        public long HGroupID;
        public double HQty;
        public double HQtyMust;
        public double HPieceQty;
        public long HAuxPropID;
        public string HBatchNo;
        public string HAddr;
        public string HSourceBillType;
        public string HSourceBillNo;
        public string HMTONo;
        /// <summary>
        /// HSTOCKORGID and HOWNERID are upper-case names, unlike the other fields; code that maps
        /// fields by exact name must match this spelling.
        /// </summary>
        public long HSTOCKORGID;
        public long HOWNERID;
        public long HRelationInterID;
        public long HRelationEntryID;
        public string HRelationBillNo;
        /// <summary>
        /// HRedBlueFlag is a bool that defaults to false.
        /// </summary>
        public bool HRedBlueFlag;
        public long HItemID;
    }
}
