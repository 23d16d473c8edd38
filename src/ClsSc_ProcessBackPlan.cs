/*
 * Loads and deletes process back plan bills, each stored as a Sc_ProcessBackPlanMain header with
 * Sc_ProcessBackPlanSub detail rows linked by HInterID. The constructor sets the inherited table
 * keys, title and the bill type and subtype codes. DeleteBill runs a stored procedure and then the
 * inherited header and detail deletes inside one transaction on oCn, committing only after all
 * three calls return. ShowBill fills omodel from the header row and rebuilds DetailColl from the
 * detail rows in HEntryID order; callers read those two fields after a true return.
 */
using System;
using System.Data;

namespace DAL
{
    public class ClsSc_ProcessBackPlan : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model, overwritten field by field by each successful ShowBill; a not-found load
        /// leaves earlier values in place.
        /// </summary>
        public Model.ClsSc_ProcessBackPlanMain omodel = new Model.ClsSc_ProcessBackPlanMain();
        /// <summary>
        /// Detail rows of the last loaded bill, ordered by HEntryID.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSc_ProcessBackPlanSub> DetailColl = new System.Collections.Generic.List<Model.ClsSc_ProcessBackPlanSub>();
        public ClsSc_ProcessBackPlan()
        {
            // Same key setup as ClsSc_AssemblyBill, with only one detail table key filled.
            MvarItemKeySub = "Sc_ProcessBackPlanSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcessBackPlanMain";
            MvarReportTitle = "返工工序";
            BillType = "3718";
            // HBillSubType is set equal to BillType.
            HBillSubType = "3718";
        }
        /// <summary>
        /// Finalizer, which runs only when the garbage collector finalizes this object; it clears
        /// the list reference.
        /// </summary>
        ~ClsSc_ProcessBackPlan()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns true only after Commit; it never returns false, because every failure is
        /// rethrown after rollback.
        /// </summary>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Every call in the try runs between this BeginTran and either Commit or RollBack
                // on the same oCn object.
                oCn.BeginTran();
                // Runs before the deletes, while the bill's header and detail rows still exist;
                // the key is appended to the exec text, e.g. key 77 gives "exec
                // h_p_Sc_ProcessPlanUpdateToPlanDelete 77".
                oCn.RunProc("exec h_p_Sc_ProcessPlanUpdateToPlanDelete " + lngBillKey.ToString());
                // Header delete first, then detail delete, both for the same key and inside the
                // same transaction.
                base.DeleteBillMain(lngBillKey);
                base.DeleteBillSub(lngBillKey);
                // The success text is set before Commit; if Commit throws, the catch replaces it
                // with the exception message.
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Assigned before RollBack, so if RollBack itself throws, sReturn still holds the
                // first failure's message.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Header lookup by HInterID, e.g. key 1052 gives "... Where HInterID=1052".
                DataSet ds = oCn.RunProcReturn("Select * from Sc_ProcessBackPlanMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessBackPlanMain");
                // Zero rows: return false with a not-found message and touch neither omodel nor
                // DetailColl.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first row is read; a column name absent from the result makes the
                // DataRow indexer throw.
                omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                // HDate is read through ClsPub.isDate here, not through the Convert.ToDateTime
                // call that ClsSc_AssemblyBill uses.
                omodel.HDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Fields read with ToString().Trim() become trimmed text, e.g. "  B001 " becomes
                // "B001"; a NULL column (DBNull) gives an empty string.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HBillStatus is the only header field read as an int; the ID columns are read as
                // long.
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType is the only header field read as a bool.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // The remaining header columns go back to the ClsPub converters: HPlanQty as a
                // double, and the plan begin and end dates through isDate.
                omodel.HICMOInterID = Pub_Class.ClsPub.isLong((ds.Tables[0].Rows[0]["HICMOInterID"]));
                omodel.HICMOBillNo = Pub_Class.ClsPub.isStrNull((ds.Tables[0].Rows[0]["HICMOBillNo"]));
                omodel.HMaterID = Pub_Class.ClsPub.isLong((ds.Tables[0].Rows[0]["HMaterID"]));
                omodel.HMaterNumber = Pub_Class.ClsPub.isStrNull((ds.Tables[0].Rows[0]["HMaterNumber"]));
                omodel.HUnitID = Pub_Class.ClsPub.isLong((ds.Tables[0].Rows[0]["HUnitID"]));
                omodel.HUnitNumber = Pub_Class.ClsPub.isStrNull((ds.Tables[0].Rows[0]["HUnitNumber"]));
                omodel.HPlanQty = Pub_Class.ClsPub.isDoule((ds.Tables[0].Rows[0]["HPlanQty"]));
                omodel.HPlanBeginDate = Pub_Class.ClsPub.isDate((ds.Tables[0].Rows[0]["HPlanBeginDate"]));
                omodel.HPlanEndDate = Pub_Class.ClsPub.isDate((ds.Tables[0].Rows[0]["HPlanEndDate"]));
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull((ds.Tables[0].Rows[0]["HExplanation"]));
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull((ds.Tables[0].Rows[0]["HInnerBillNo"]));

                // Ordered by HEntryID so list index follows entry number, e.g. stored entries 3,
                // 1, 2 come back as 1, 2, 3.
                DataSet ds1 = oCn.RunProcReturn("Select * from Sc_ProcessBackPlanSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcessBackPlanSub");
                // Cleared only after the detail query returns, so if that query throws, omodel
                // already holds the new header while DetailColl keeps the previous rows.
                DetailColl.Clear();
                // A bill with no detail rows still returns true, with an empty DetailColl.
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_ProcessBackPlanSub oModelSub = new Model.ClsSc_ProcessBackPlanSub();
                    oModelSub.HInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    oModelSub.HEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    oModelSub.HSourceInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelSub.HSourceEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    // Source bill type and number use ToString().Trim(), so surrounding spaces are
                    // removed and a NULL column becomes an empty string.
                    oModelSub.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModelSub.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModelSub.HRelationQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    oModelSub.HRelationMoney = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelSub.HCloseMan = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    oModelSub.HCloseType = Pub_Class.ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    // HEntryCloseDate goes through isDate, the same converter as the header dates.
                    oModelSub.HEntryCloseDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelSub.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModelSub.HBillNo = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBillNo"]);
                    oModelSub.HMaterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    // HProcNo is read as a long, next to the HProcID and HProcNumber columns.
                    oModelSub.HProcNo = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HProcNo"]);
                    oModelSub.HProcID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HProcID"]);
                    oModelSub.HProcNumber = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HProcNumber"]);
                    oModelSub.HWorkRemark = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HWorkRemark"]);
                    oModelSub.HCenterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HCenterID"]);
                    oModelSub.HDeptID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HDeptID"]);
                    oModelSub.HDeptNumber = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HDeptNumber"]);
                    oModelSub.HGroupID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HGroupID"]);
                    oModelSub.HGroupNumber = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HGroupNumber"]);
                    oModelSub.HWorkerID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HWorkerID"]);
                    oModelSub.HWorkerNumber = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HWorkerNumber"]);
                    oModelSub.HSourceID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceID"]);
                    oModelSub.HQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);
                    oModelSub.HTimeUnit = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HTimeUnit"]);
                    // HPlanWorkTimes is kept as a double beside the HTimeUnit text read just
                    // above; the two values are stored as read, with no unit conversion.
                    oModelSub.HPlanWorkTimes = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    oModelSub.HPlanBeginDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[i]["HPlanBeginDate"]);
                    oModelSub.HPlanEndDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[i]["HPlanEndDate"]);
                    // Each detail row carries its own HICMO and HSeOrder IDs and bill numbers,
                    // read from the detail row rather than copied from the header.
                    oModelSub.HICMOInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HICMOInterID"]);
                    oModelSub.HICMOBillNo = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HICMOBillNo"]);
                    oModelSub.HSeOrderInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oModelSub.HSeOrderEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oModelSub.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    DetailColl.Add(oModelSub);
                }
                // Reached only after the header and every detail row have been mapped.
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
