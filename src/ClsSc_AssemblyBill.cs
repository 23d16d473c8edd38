/*
 * Loads one assembly bill from the database into in-memory models: a header row from
 * Sc_AssemblyBillMain and its detail rows from Sc_AssemblyBillSub, both matched on HInterID. The
 * constructor fills the inherited table keys, report title and bill type code before any load.
 * ShowBill then writes the header into omodel and rebuilds DetailColl from the detail rows.
 * Callers read omodel and DetailColl after a true return; both are instance state that later loads
 * overwrite.
 */
using System;
using System.Data;

namespace DAL
{
    public class ClsSc_AssemblyBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model, created once per instance and overwritten field by field by ShowBill, so a
        /// not-found load leaves the values from any earlier successful load in place.
        /// </summary>
        public Model.ClsSc_AssemblyBillMain omodel = new Model.ClsSc_AssemblyBillMain();
        /// <summary>
        /// Detail rows of the last loaded bill in HEntryID order; ShowBill clears and refills it
        /// each time a header row is found.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSc_AssemblyBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsSc_AssemblyBillSub>();
        public ClsSc_AssemblyBill()
        {
            // Only one detail table key is set; the second to fourth sub keys stay empty strings.
            MvarItemKeySub = "Sc_AssemblyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_AssemblyBillMain";
            MvarReportTitle = "生产组装单";
            // Bill type code is stored as text; unlike ClsSc_ProcessBackPlan, no HBillSubType is
            // set here.
            BillType = "3727";
        }
        /// <summary>
        /// Finalizer, which runs only when the garbage collector finalizes this object; it clears
        /// the list reference.
        /// </summary>
        ~ClsSc_AssemblyBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The long key is appended as text, e.g. key 1052 gives "Select * from
                // Sc_AssemblyBillMain Where HInterID=1052".
                DataSet ds = oCn.RunProcReturn("Select * from Sc_AssemblyBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_AssemblyBillMain");
                // Zero rows: return false with a not-found message, leaving omodel and DetailColl
                // as they were.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first returned row is read; the DataRow indexer throws if a named
                // column is missing from the result.
                omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                // HDate goes through Convert.ToDateTime, so a NULL (DBNull) value throws
                // InvalidCastException into the catch; HScanDate on the detail rows behaves the
                // same way.
                omodel.HDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HICMOInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HBarCode_P = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode_P"]);
                omodel.HMaterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HBacker = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBackDate"]);
                omodel.HChecker = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HMaker = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDateDate = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HUpDater = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDater"]);
                omodel.HCloseDate = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseDate"]);
                omodel.HCloseMan = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseMan"]);
                omodel.HDeleteDate = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteDate"]);
                omodel.HDeleteMan = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteMan"]);

                // Ordered by HEntryID so list index follows entry number, e.g. stored entries 3,
                // 1, 2 come back as 1, 2, 3.
                DataSet ds1 = oCn.RunProcReturn("Select * from Sc_AssemblyBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_AssemblyBillSub");
                // Cleared only after the detail query returns, so if that query throws, omodel
                // already holds the new header while DetailColl still holds the previous bill's
                // rows.
                DetailColl.Clear();
                // A bill with no detail rows still returns true, with an empty DetailColl.
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_AssemblyBillSub oModelSub = new Model.ClsSc_AssemblyBillSub();
                    oModelSub.HInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    oModelSub.HEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    oModelSub.HMaterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    oModelSub.HUnitID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HUnitID"]);
                    oModelSub.HQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);
                    oModelSub.HSourceID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceID"]);
                    oModelSub.HEquipID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HEquipID"]);
                    oModelSub.HGroupID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HGroupID"]);
                    oModelSub.HWorkerID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HWorkerID"]);
                    oModelSub.HScanDate = Convert.ToDateTime(ds1.Tables[0].Rows[i]["HScanDate"]);
                    oModelSub.HBarCode = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBarCode"]);
                    oModelSub.HBarCode_P = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBarCode_P"]);
                    oModelSub.HSNNumber = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSNNumber"]);
                    oModelSub.HRemark = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HRemark"]);
                    oModelSub.HCloseMan = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    oModelSub.HCloseType = Pub_Class.ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    oModelSub.HSourceInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelSub.HSourceEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelSub.HSourceBillType = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSourceBillType"]);
                    oModelSub.HSourceBillNo = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSourceBillNo"]);
                    oModelSub.HRelationQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    oModelSub.HRelationMoney = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    DetailColl.Add(oModelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message reaches the caller's ref variable before the rethrow, so a caller
                // that catches the exception can also read it from sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
