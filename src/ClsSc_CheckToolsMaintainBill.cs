/*
 * Reads one bill, found by its HInterID, from a header table and two child tables, turns the rows
 * into model objects, and can stamp the header with the current user and a server date as checker.
 * The constructor stores the table names and the bill type in fields of the ClsXt_BaseBill base.
 * CheckBill builds its UPDATE from the stored header name, so it relies on the constructor having
 * run. ShowBill fills the public fields omodel, DetailColl and DetailColl1, which callers read
 * afterwards. Each successful call replaces what an earlier call left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 检具保养记录表
    /// </summary>
    public class ClsSc_CheckToolsMaintainBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the last bill loaded by ShowBill. Its properties are overwritten in place
        /// rather than the object being replaced, so a reference taken earlier sees the new values.
        /// </summary>
        public Model.ClsSc_CheckToolsMaintainBillMain omodel = new Model.ClsSc_CheckToolsMaintainBillMain();
        /// <summary>
        /// Rows of Sc_CheckToolsMaintainBillSub for the loaded bill, kept in HEntryID order.
        /// ShowBill clears and refills this list each time it finds the header.
        /// </summary>
        public List<Model.ClsSc_CheckToolsMaintainBillSub> DetailColl = new List<Model.ClsSc_CheckToolsMaintainBillSub>();
        /// <summary>
        /// Rows of Sc_CheckToolsMaintainBillSub_Item for the loaded bill, in HEntryID order and
        /// refilled the same way as DetailColl.
        /// </summary>
        public List<Model.ClsSc_CheckToolsMaintainBillSub_Item> DetailColl1 = new List<Model.ClsSc_CheckToolsMaintainBillSub_Item>();

        /// <summary>
        /// 构造
        /// </summary>
        public ClsSc_CheckToolsMaintainBill()
            : base()
        {
            // Names of the two child tables. The third and fourth slots stay empty, since ShowBill
            // reads only these two child tables.
            MvarItemKeySub = "Sc_CheckToolsMaintainBillSub";
            MvarItemKeySub2 = "Sc_CheckToolsMaintainBillSub_Item";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Header table name. CheckBill puts this value straight into its UPDATE statement, so
            // it must match the table that ShowBill queries.
            MvarItemKey = "Sc_CheckToolsMaintainBillMain";
            MvarReportTitle = "检具保养记录表";
            // Type and subtype get the same code. ShowBill does not compare them with the
            // HBillType and HBillSubType values read from the row.
            base.BillType = "4109";
            base.HBillSubType = "4109";
        }

        /// <summary>
        /// 析构
        /// </summary>
        ~ClsSc_CheckToolsMaintainBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 根据传进的billkey将单据显示出来
        /// </summary>
        /// <param name="lngBillKey"></param>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string strSql = "Select * from Sc_CheckToolsMaintainBillMain Where HInterID=" + lngBillKey.ToString();
                System.Data.DataSet odata = oCn.RunProcReturn(strSql, "Sc_CheckToolsMaintainBillMain");
                // Only the first returned row is used. If none comes back, the method returns
                // false before touching omodel or the lists, so they still hold whatever an
                // earlier call loaded.
                if (odata.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric and date columns go through ClsPub converters, while audit columns such
                // as HMaker or HCheckDate are kept as trimmed strings. DBNull.ToString gives an
                // empty string, so a missing audit value reads as empty text.
                omodel.HInterID = ClsPub.isLong(odata.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = odata.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(odata.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(odata.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odata.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odata.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odata.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odata.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odata.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(odata.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(odata.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odata.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = odata.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odata.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odata.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odata.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = odata.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odata.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odata.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odata.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = odata.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odata.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = odata.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odata.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // These header columns differ from the plan bill's: this record holds HPlanNo and
                // HPlanInterID where the plan holds HCycleUnit and HCheckCycle.
                omodel.HCheckToolsID = ClsPub.isLong(odata.Tables[0].Rows[0]["HCheckToolsID"]);
                omodel.HPlanNo = ClsPub.isStrNull(odata.Tables[0].Rows[0]["HPlanNo"]);
                omodel.HPlanInterID = ClsPub.isLong(odata.Tables[0].Rows[0]["HPlanInterID"]);
                omodel.HExplanation = ClsPub.isStrNull(odata.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBeginDate = ClsPub.isDate(odata.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(odata.Tables[0].Rows[0]["HEndDate"]);
                System.Data.DataSet odataSub;
                // Child rows are fetched by the same HInterID and sorted by HEntryID, so a row's
                // list position follows its entry order.
                string strSqlSub = "Select * from Sc_CheckToolsMaintainBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ";
                odataSub = oCn.RunProcReturn(strSqlSub, "Sc_CheckToolsMaintainBillSub");
                // Clearing first stops repeated loads from stacking rows of several bills in one
                // list.
                DetailColl.Clear();
                for (int i = 0; i < odataSub.Tables[0].Rows.Count; i++)
                {
                    // A fresh model is made for each row, and each column is read by name. A
                    // column missing from the result makes the DataRow indexer throw, which ends
                    // in the catch below with the list only partly rebuilt.
                    Model.ClsSc_CheckToolsMaintainBillSub oSonModel = new Model.ClsSc_CheckToolsMaintainBillSub();
                    oSonModel.HInterID = ClsPub.isLong(odataSub.Tables[0].Rows[i]["HInterID"]);
                    oSonModel.HEntryID = ClsPub.isLong(odataSub.Tables[0].Rows[i]["HEntryID"]);
                    oSonModel.HBillNo_bak = ClsPub.isStrNull(odataSub.Tables[0].Rows[i]["HBillNo_bak"]);
                    oSonModel.HCloseMan = ClsPub.isStrNull(odataSub.Tables[0].Rows[i]["HCloseMan"]);
                    oSonModel.HEntryCloseDate = ClsPub.isDate(odataSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSonModel.HCloseType = ClsPub.isBool(odataSub.Tables[0].Rows[i]["HCloseType"]);
                    oSonModel.HRemark = odataSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSonModel.HSourceInterID = ClsPub.isLong(odataSub.Tables[0].Rows[i]["HSourceInterID"]);
                    oSonModel.HSourceEntryID = ClsPub.isLong(odataSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSonModel.HSourceBillType = odataSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSonModel.HSourceBillNo = odataSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSonModel.HRelationQty = ClsPub.isDoule(odataSub.Tables[0].Rows[i]["HRelationQty"]);
                    oSonModel.HRelationMoney = ClsPub.isDoule(odataSub.Tables[0].Rows[i]["HRelationMoney"]);
                    oSonModel.HMaterID = ClsPub.isLong(odataSub.Tables[0].Rows[i]["HMaterID"]);
                    oSonModel.HUnitID = ClsPub.isLong(odataSub.Tables[0].Rows[i]["HUnitID"]);
                    oSonModel.HQtyMust = ClsPub.isDoule(odataSub.Tables[0].Rows[i]["HQtyMust"]);
                    oSonModel.HQty = ClsPub.isDoule(odataSub.Tables[0].Rows[i]["HQty"]);
                    // Unlike the plan bill's first child table, this one carries HManagerID.
                    oSonModel.HManagerID = ClsPub.isLong(odataSub.Tables[0].Rows[i]["HManagerID"]);
                    DetailColl.Add(oSonModel);
                }

                System.Data.DataSet odataSub1;
                // The second child table is read the same way. Its rows add the maintenance item
                // id, item text, part and claim columns.
                string strSqlSub1 = "Select * from Sc_CheckToolsMaintainBillSub_Item Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ";
                odataSub1 = oCn.RunProcReturn(strSqlSub1, "Sc_CheckToolsMaintainBillSub_Item");
                DetailColl1.Clear();
                for (int i = 0; i < odataSub1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_CheckToolsMaintainBillSub_Item oSonModel = new Model.ClsSc_CheckToolsMaintainBillSub_Item();
                    oSonModel.HInterID = ClsPub.isLong(odataSub1.Tables[0].Rows[i]["HInterID"]);
                    oSonModel.HEntryID = ClsPub.isLong(odataSub1.Tables[0].Rows[i]["HEntryID"]);
                    oSonModel.HBillNo_bak = ClsPub.isStrNull(odataSub1.Tables[0].Rows[i]["HBillNo_bak"]);
                    oSonModel.HCloseMan = ClsPub.isStrNull(odataSub1.Tables[0].Rows[i]["HCloseMan"]);
                    oSonModel.HEntryCloseDate = ClsPub.isDate(odataSub1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSonModel.HCloseType = ClsPub.isBool(odataSub1.Tables[0].Rows[i]["HCloseType"]);
                    // Here HRemark goes through ClsPub.isStrNull, whereas the first child table
                    // trims ToString output.
                    oSonModel.HRemark = ClsPub.isStrNull(odataSub1.Tables[0].Rows[i]["HRemark"]);
                    oSonModel.HSourceInterID = ClsPub.isLong(odataSub1.Tables[0].Rows[i]["HSourceInterID"]);
                    oSonModel.HSourceEntryID = ClsPub.isLong(odataSub1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSonModel.HSourceBillType = odataSub1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSonModel.HSourceBillNo = odataSub1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSonModel.HRelationQty = ClsPub.isDoule(odataSub1.Tables[0].Rows[i]["HRelationQty"]);
                    oSonModel.HRelationMoney = ClsPub.isDoule(odataSub1.Tables[0].Rows[i]["HRelationMoney"]);
                    oSonModel.HMaintainItemID = ClsPub.isLong(odataSub1.Tables[0].Rows[i]["HMaintainItemID"]);
                    oSonModel.HMaintainItem = ClsPub.isStrNull(odataSub1.Tables[0].Rows[i]["HMaintainItem"]);
                    oSonModel.HMaintainPart = ClsPub.isStrNull(odataSub1.Tables[0].Rows[i]["HMaintainPart"]);
                    oSonModel.HClaim = ClsPub.isStrNull(odataSub1.Tables[0].Rows[i]["HClaim"]);
                    oSonModel.HManagerID = ClsPub.isLong(odataSub1.Tables[0].Rows[i]["HManagerID"]);
                    DetailColl1.Add(oSonModel);
                }


                // An empty child table still counts as success and leaves the matching list empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed query, copies its message into sReturn and
                // rethrows, so callers get both the text and the exception. By then omodel may be
                // only partly filled.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Marks a bill as checked by writing the current user name and a server date into HChecker
        /// and HCheckDate of the header row whose HInterID matches. Single quotes in the name are
        /// doubled so it stays one SQL string literal, and a null name becomes empty text. It
        /// returns true once the statement runs, whether or not a row matched, and does not look at
        /// the loaded models or HBillStatus.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sUser = (ClsPub.CurUserName ?? "").Replace("'", "''");
                string sCheckDate = ClsPub.GetServerDate(-1);
                string strField = " Update " + MvarItemKey + " set HChecker='" + sUser + "',HCheckDate='" + sCheckDate + "' Where HInterID=" + lngBillKey.ToString();
                oCn.RunProc(strField);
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
