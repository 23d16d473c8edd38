/*
 * Loads one bill: a header row from Sc_CheckToolsDotCheckBillMain and its detail rows from
 * Sc_CheckToolsDotCheckBillSub. It can also stamp the current user and a server date onto that
 * header as its checker. The constructor sets the base-class table keys, and CheckBill builds its
 * update from MvarItemKey. ShowBill fills the public omodel and DetailColl, which callers read
 * after it returns true. Both methods use the inherited oCn cast to ClsSqlHelper, put any error
 * text in sReturn and rethrow.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using System.Windows.Forms;
using Model;
namespace DAL
{
    /// <summary>
    /// ClsSc_CheckToolsDotCheckBill
    /// </summary>
	public class ClsSc_CheckToolsDotCheckBill:ClsXt_BaseBill
	{
        /// <summary>
        /// Header of the bill last loaded by ShowBill; it keeps its earlier values when a load
        /// finds no row.
        /// </summary>
        public Model.ClsSc_CheckToolsDotCheckBillMain omodel = new Model.ClsSc_CheckToolsDotCheckBillMain();
        /// <summary>
        /// Detail rows of the last loaded bill in HEntryID order, rebuilt by each successful
        /// ShowBill call.
        /// </summary>
        public List<Model.ClsSc_CheckToolsDotCheckBillSub> DetailColl = new List<Model.ClsSc_CheckToolsDotCheckBillSub>();

        public ClsSc_CheckToolsDotCheckBill()
        {
            // Only one detail table is used, so the second to fourth detail keys stay empty.
            // MvarItemKey must name the same table that ShowBill queries by literal, because
            // CheckBill updates the table named here.
            MvarItemKeySub = "Sc_CheckToolsDotCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_CheckToolsDotCheckBillMain";
            MvarReportTitle = "检具点检记录表";
            // Type and subtype share one code; the plan and rule bill classes set 4111 and 4110
            // the same way.
            BillType = "4112";
            HBillSubType = "4112";
        }

        ~ClsSc_CheckToolsDotCheckBill()
        {

            DetailColl = null;
        }

        /// <summary>
        /// For key 1001, both queries filter on HInterID=1001. ShowBill returns false if no header
        /// row matches; otherwise it fills omodel from the first row and refills DetailColl.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsDotCheckBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsDotCheckBillMain");
                // On not found, omodel and DetailColl are left as they were, so callers must check
                // the return value before reading them.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only Rows[0] is read, so extra rows with the same key are ignored. A column
                // missing from the result makes the row indexer throw, which the catch reports.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit dates are kept as trimmed strings, so a NULL column becomes an empty
                // string rather than a date.
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                 // These columns differ by bill: this one reads HPlanNo and HPlanInterID, where
                 // the plan and rule bills read HCycleUnit and HCheckCycle.
                 omodel.HCheckToolsID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckToolsID"]);
                             omodel.HPlanNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPlanNo"]);
                             omodel.HPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HPlanInterID"]);
                             omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                             omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                             omodel.HBeginDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HBeginDate"]);
                             omodel.HEndDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HEndDate"]);
                               //显示表身
                DataSet ds2 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsDotCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsDotCheckBillSub");
                // Cleared first so a second load through the same object does not append to the
                // previous bill's rows.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                 {
                     Model.ClsSc_CheckToolsDotCheckBillSub d = new Model.ClsSc_CheckToolsDotCheckBillSub();
                     d.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                     d.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                     d.HBillNo_bak = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBillNo_bak"]);
                     d.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                     d.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                     d.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                     d.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                     d.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                     d.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                     d.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                     d.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                     d.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                     d.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                      				 d.HDotCheckItemID = ClsPub.isLong( ds2.Tables[0].Rows[i]["HDotCheckItemID"]);
					 d.HDotCheckItem = ClsPub.isStrNull( ds2.Tables[0].Rows[i]["HDotCheckItem"]);
					 d.HDotCheckPart = ClsPub.isStrNull( ds2.Tables[0].Rows[i]["HDotCheckPart"]);
					 d.HClaim = ClsPub.isStrNull( ds2.Tables[0].Rows[i]["HClaim"]);
					 d.HManagerID = ClsPub.isLong( ds2.Tables[0].Rows[i]["HManagerID"]);
					         DetailColl.Add(d);
                 }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        /// <summary>
        /// Writes the current user to HChecker and a server date to HCheckDate on the header row
        /// matching lngBillKey, overwriting any earlier values.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sUserID = ClsPub.CurUserName;
                // The update doubles single quotes in the user name so it stays one SQL literal,
                // e.g. a'b becomes 'a''b'; a null name is written as ''.
                string sDate =ClsPub.GetServerDate(-1);

                ((ClsSqlHelper)oCn).RunProc(" Update " + MvarItemKey + " set HChecker='" + (sUserID ?? "").Replace("'", "''") + "',HCheckDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());
                // Returns true whenever the update raises no exception, even if no row matched,
                // since its outcome is not inspected.
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
	}
}
