/*
 * Loads one bill from the Sc_CheckToolsMaintainRuleBillMain header table and its two detail tables
 * into memory, and stamps who checked it. ShowBill first reads the header row matching HInterID
 * into omodel, then the Sub rows into DetailColl, then the Sub_Item rows into DetailColl1, each
 * ordered by HEntryID. CheckBill writes the current user and the server date into the header table
 * named by MvarItemKey. Both methods use the base-class connection oCn cast to ClsSqlHelper, and
 * report through the sReturn reference as well as the return value.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Pub_Class;
using System.Collections.Generic;
using DBUtility;

namespace DAL
{
    public class ClsSc_CheckToolsMaintainRuleBill : ClsXt_BaseBill
    {
        /// <summary>
        /// ShowBill overwrites the header model field by field; a not-found result leaves it
        /// holding whatever an earlier call loaded.
        /// </summary>
        public Model.ClsSc_CheckToolsMaintainRuleBillMain omodel = new Model.ClsSc_CheckToolsMaintainRuleBillMain();
        /// <summary>
        /// Rows from the Sub table, rebuilt on each successful ShowBill in HEntryID order.
        /// </summary>
        public List<Model.ClsSc_CheckToolsMaintainRuleBillSub> DetailColl = new List<Model.ClsSc_CheckToolsMaintainRuleBillSub>();
        /// <summary>
        /// Rows from the Sub_Item table, rebuilt after DetailColl in the same way.
        /// </summary>
        public List<Model.ClsSc_CheckToolsMaintainRuleBillSub_Item> DetailColl1 = new List<Model.ClsSc_CheckToolsMaintainRuleBillSub_Item>();

        /// <summary>
        /// Sets the table keys and bill type codes for this bill; MvarItemKey is the table
        /// CheckBill updates, so changing it redirects that update. Sub3 and Sub4 stay empty
        /// because only two detail tables are read here.
        /// </summary>
        public ClsSc_CheckToolsMaintainRuleBill()
        {
            MvarItemKeySub = "Sc_CheckToolsMaintainRuleBillSub";
            MvarItemKeySub2 = "Sc_CheckToolsMaintainRuleBillSub_Item";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_CheckToolsMaintainRuleBillMain";
            MvarReportTitle = "检具保养规程";
            BillType = "4107";
            HBillSubType = "4107";
        }

        /// <summary>
        /// Releases the DetailColl reference when the object is finalized.
        /// </summary>
        ~ClsSc_CheckToolsMaintainRuleBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Returns false with a not-found message when no header row matches lngBillKey; otherwise
        /// it fills omodel and both detail lists and returns true. Any exception is first copied
        /// into sReturn and then rethrown, so callers get both the text and the exception.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsMaintainRuleBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsMaintainRuleBillMain");
                // The early return happens before any assignment, so omodel, DetailColl and
                // DetailColl1 keep their previous contents.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is read, because HInterID is the lookup key and one header row is
                // expected.
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                // Columns read with ToString().Trim() become an empty string when the value is
                // DBNull, since DBNull.ToString returns "", and lose any surrounding spaces.
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HCheckToolsID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckToolsID"]);
                omodel.HCycleUnit = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCycleUnit"]);
                omodel.HCheckCycle = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckCycle"]);
                omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);

                // If this query throws, omodel already holds the new header while DetailColl still
                // holds the previous bill's rows.
                DataSet subDs = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsMaintainRuleBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsMaintainRuleBillSub");
                // Clearing before the loop keeps repeated calls from stacking rows: a bill with 3
                // entries shown twice still leaves 3 items.
                DetailColl.Clear();
                for (int i = 0; i < subDs.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_CheckToolsMaintainRuleBillSub oSub = new Model.ClsSc_CheckToolsMaintainRuleBillSub();

                    oSub.HInterID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HBillNo_bak = ClsPub.isStrNull(subDs.Tables[0].Rows[i]["HBillNo_bak"]);
                    oSub.HCloseMan = ClsPub.isStrNull(subDs.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(subDs.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HCloseType = ClsPub.isBool(subDs.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HRemark = subDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSub.HSourceInterID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = subDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = subDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(subDs.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(subDs.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HMaterID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HMaterID"]);
                    oSub.HUnitID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HUnitID"]);
                    // Quantities go through isDoule, so fractional values stored in the model are
                    // kept.
                    oSub.HQtyMust = ClsPub.isDoule(subDs.Tables[0].Rows[i]["HQtyMust"]);
                    oSub.HQty = ClsPub.isDoule(subDs.Tables[0].Rows[i]["HQty"]);
                    DetailColl.Add(oSub);
                }

                // A failure here leaves DetailColl refreshed but DetailColl1 still holding the
                // previous bill's items.
                DataSet subDs1 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsMaintainRuleBillSub_Item Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsMaintainRuleBillSub_Item");
                DetailColl1.Clear();
                for (int i = 0; i < subDs1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_CheckToolsMaintainRuleBillSub_Item oSub = new Model.ClsSc_CheckToolsMaintainRuleBillSub_Item();

                    oSub.HInterID = ClsPub.isLong(subDs1.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(subDs1.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HBillNo_bak = ClsPub.isStrNull(subDs1.Tables[0].Rows[i]["HBillNo_bak"]);
                    oSub.HCloseMan = ClsPub.isStrNull(subDs1.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(subDs1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HCloseType = ClsPub.isBool(subDs1.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HRemark = ClsPub.isStrNull(subDs1.Tables[0].Rows[i]["HRemark"]);
                    oSub.HSourceInterID = ClsPub.isLong(subDs1.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(subDs1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = subDs1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = subDs1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(subDs1.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(subDs1.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HMaintainItemID = ClsPub.isLong(subDs1.Tables[0].Rows[i]["HMaintainItemID"]);
                    oSub.HMaintainItem = ClsPub.isStrNull(subDs1.Tables[0].Rows[i]["HMaintainItem"]);
                    oSub.HMaintainPart = ClsPub.isStrNull(subDs1.Tables[0].Rows[i]["HMaintainPart"]);
                    oSub.HClaim = ClsPub.isStrNull(subDs1.Tables[0].Rows[i]["HClaim"]);
                    oSub.HManagerID = ClsPub.isLong(subDs1.Tables[0].Rows[i]["HManagerID"]);
                    DetailColl1.Add(oSub);
                }

                // sReturn gets this success text only after both detail lists are rebuilt.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }

        /// <summary>
        /// Sets HChecker and HCheckDate on the header row of lngBillKey. It returns true whenever
        /// the update runs without an exception, because the affected row count is never read, so a
        /// key with no matching row still reports success.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Single quotes are doubled so that a name such as a'b stays inside the quoted SQL
                // literal; a null user name is written as an empty string.
                string strChecker = (ClsPub.CurUserName ?? "").Replace("'", "''");
                string strDate = ClsPub.GetServerDate(-1);
                ((ClsSqlHelper)oCn).RunProc(" Update " + MvarItemKey + " set HChecker='" + strChecker + "',HCheckDate='" + strDate + "' Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }
    }
}
