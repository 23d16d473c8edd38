/*
 * Loads one evaluation scheme bill from the database into memory as a header record plus its
 * detail lines, each line carrying a target ID, target text, rate and mark. The constructor gives
 * the inherited base bill the main and detail table names, web view names, report title and bill
 * type code. ShowBill queries the main table by internal ID through the inherited oCn connection
 * and copies the first matching row into omodel. It then copies every detail row, in HEntryID
 * order, into DetailColl, so both hold the requested bill only after ShowBill has returned true.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility; //20160108 ADD
namespace DAL
{
    /// <summary>
    /// 供应商评估方案单据
    /// </summary>
    public class ClsSup_EvaluateSchemeBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the most recently loaded bill; the same object is reused across ShowBill
        /// calls, so each load overwrites its fields in place instead of creating a new header.
        /// </summary>
        public Model.ClsSup_EvaluateSchemeBillMain omodel = new Model.ClsSup_EvaluateSchemeBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, one entry per detail-table row, kept in ascending
        /// HEntryID order by ShowBill.
        /// </summary>
        public List<Model.ClsSup_EvaluateSchemeBillSub> DetailColl = new List<Model.ClsSup_EvaluateSchemeBillSub>();

        public List<Model.ClsSup_EvaluateSchemeBillSub> DetailColl_Source = new List<Model.ClsSup_EvaluateSchemeBillSub>();
        /// <summary>
        /// Only one detail table is registered; the second to fourth detail keys are empty strings,
        /// and BillType and HBillSubType receive the same code.
        /// </summary>
        public ClsSup_EvaluateSchemeBill()
        {
            this.MvarItemKeyForWeb = "h_v_Sup_EvaluateSchemeBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_Sup_EvaluateSchemeBillSub_ForWeb";
            this.MvarItemKeySub = "Sup_EvaluateSchemeBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sup_EvaluateSchemeBillMain";
            this.MvarReportTitle = "供应商评估方案";
            this.BillType = "1503";
            this.HBillSubType = "1503";
        }

        /// <summary>
        /// When the object is finalized, the reference to the detail list is dropped.
        /// </summary>
        ~ClsSup_EvaluateSchemeBill()
        {
            this.DetailColl = null;
        }
        /// <summary>
        /// Returns false with a message when no header exists, and true once the header and details
        /// are loaded; any database or conversion error is rethrown. For lngBillKey 42 the header
        /// query becomes "Select * from Sup_EvaluateSchemeBillMain Where HInterID=42".
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                // 读取单据


                DataSet ods = this.oCn.RunProcReturn("Select * from Sup_EvaluateSchemeBillMain Where HInterID=" + lngBillKey.ToString(), "Sup_EvaluateSchemeBillMain");
                // Returning here leaves omodel and DetailColl holding whatever an earlier call
                // loaded, so callers must not read them after a false result.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region 单据赋值
                // Only the first row is read, on the rule that HInterID identifies a single
                // header.
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                // ToString on a DBNull value yields an empty string, so a null bill number becomes
                // "" instead of failing, and Trim strips padding from fixed-width columns.
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);//100515
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);//100505
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);//100505
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // From here down, the audit dates stay as text in the value's default string form
                // rather than being converted like HDate; if a column holds a date, that text
                // follows the current culture.
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSchemeName = ods.Tables[0].Rows[0]["HSchemeName"].ToString().Trim();
                omodel.HSchemeType = ods.Tables[0].Rows[0]["HSchemeType"].ToString().Trim();
                omodel.HSchemeMark = ClsPub.isLong(ods.Tables[0].Rows[0]["HSchemeMark"]);
                omodel.HCheckMark = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckMark"]);
                omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ods.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                #endregion
                // 读取单据明细
                DataSet odsDetail = this.oCn.RunProcReturn("Select * from Sup_EvaluateSchemeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sup_EvaluateSchemeBillSub");
                // Clearing first keeps rows from an earlier load from mixing with this bill's
                // rows; it runs only once the header has been found.
                DetailColl.Clear();
                // The query returns rows sorted by HEntryID, so stored entries 3, 1, 2 land in
                // DetailColl as 1, 2, 3.
                for (int i = 0; i < odsDetail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSup_EvaluateSchemeBillSub model = new Model.ClsSup_EvaluateSchemeBillSub();
                    model.HInterID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HInterID"]);
                    model.HEntryID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HEntryID"]);
                    model.HSourceInterID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    model.HSourceEntryID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    model.HSourceBillType = odsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    model.HSourceBillNo = odsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    model.HRelationQty = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    model.HRelationMoney = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    model.HCloseMan = ClsPub.isStrNull(odsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    model.HCloseType = ClsPub.isBool(odsDetail.Tables[0].Rows[i]["HCloseType"]);
                    model.HEntryCloseDate = ClsPub.isDate(odsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    model.HRemark = odsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    #region 单据体行赋值
                    model.HSupTargetID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HSupTargetID"]);
                    model.HEvaluateTarget = odsDetail.Tables[0].Rows[i]["HEvaluateTarget"].ToString().Trim();
                    // Rate and mark are read at single precision, unlike the double-precision
                    // relation quantity and money above.
                    model.HRate = ClsPub.isSingle(odsDetail.Tables[0].Rows[i]["HRate"]);
                    model.HMark = ClsPub.isSingle(odsDetail.Tables[0].Rows[i]["HMark"]);
                    #endregion

                    DetailColl.Add(model);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // Because sReturn is a ref parameter, the message is already in the caller's
                // variable when the exception propagates. By then omodel may hold the new header
                // while DetailColl is empty or only partly filled.
                sReturn = e.Message;
                throw e;
            }
        }


    }
}
