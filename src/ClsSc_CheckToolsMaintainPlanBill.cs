/*
 * Loads one maintenance plan bill, keyed by HInterID, from a header table and two child tables
 * into model objects, and can stamp the header as checked by the current user. The constructor
 * writes the table names and type code into ClsXt_BaseBill fields. CheckBill later uses the stored
 * header name to build its UPDATE, so that setup must come first. ShowBill leaves its results in
 * the public fields omodel, DetailColl and DetailColl1 for callers to read. A later successful
 * call overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 检具保养计划表
    /// </summary>
    public class ClsSc_CheckToolsMaintainPlanBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the plan last loaded by ShowBill. The same instance is reused and its
        /// properties are reassigned on each load.
        /// </summary>
        public Model.ClsSc_CheckToolsMaintainPlanBillMain omodel = new Model.ClsSc_CheckToolsMaintainPlanBillMain();
        /// <summary>
        /// Rows of Sc_CheckToolsMaintainPlanBillSub for the loaded plan, ordered by HEntryID.
        /// ShowBill clears and rebuilds this list when the header exists.
        /// </summary>
        public List<Model.ClsSc_CheckToolsMaintainPlanBillSub> DetailColl = new List<Model.ClsSc_CheckToolsMaintainPlanBillSub>();
        /// <summary>
        /// Rows of Sc_CheckToolsMaintainPlanBillSub_Item for the loaded plan, rebuilt in HEntryID
        /// order alongside DetailColl.
        /// </summary>
        public List<Model.ClsSc_CheckToolsMaintainPlanBillSub_Item> DetailColl1 = new List<Model.ClsSc_CheckToolsMaintainPlanBillSub_Item>();

        /// <summary>
        /// 构造
        /// </summary>
        public ClsSc_CheckToolsMaintainPlanBill()
            : base()
        {
            // Two child tables are named. Slots three and four are left empty because ShowBill
            // reads no further tables.
            MvarItemKeySub = "Sc_CheckToolsMaintainPlanBillSub";
            MvarItemKeySub2 = "Sc_CheckToolsMaintainPlanBillSub_Item";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // CheckBill inserts this header name directly into its SQL, so it has to name the
            // table ShowBill reads.
            MvarItemKey = "Sc_CheckToolsMaintainPlanBillMain";
            MvarReportTitle = "检具保养计划表";
            // Type and subtype share one code. ShowBill does not check the HBillType and
            // HBillSubType columns against it.
            base.BillType = "4108";
            base.HBillSubType = "4108";
        }

        /// <summary>
        /// 析构
        /// </summary>
        ~ClsSc_CheckToolsMaintainPlanBill()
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
                string strSql = "Select * from Sc_CheckToolsMaintainPlanBillMain Where HInterID=" + lngBillKey.ToString();
                System.Data.DataSet odata = oCn.RunProcReturn(strSql, "Sc_CheckToolsMaintainPlanBillMain");
                // Only row zero is mapped. With no match, false is returned before omodel or
                // either list changes, so they keep the previous plan's data.
                if (odata.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Ids, numbers and dates pass through ClsPub converters. User and audit columns
                // stay trimmed strings, and since DBNull.ToString is empty, an unset audit value
                // reads as "".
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
                omodel.HCheckToolsID = ClsPub.isLong(odata.Tables[0].Rows[0]["HCheckToolsID"]);
                // Plan-specific header columns: the cycle unit is kept as text and the cycle count
                // as a long. The maintenance record bill holds HPlanNo and HPlanInterID here
                // instead.
                omodel.HCycleUnit = ClsPub.isStrNull(odata.Tables[0].Rows[0]["HCycleUnit"]);
                omodel.HCheckCycle = ClsPub.isLong(odata.Tables[0].Rows[0]["HCheckCycle"]);
                omodel.HExplanation = ClsPub.isStrNull(odata.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBeginDate = ClsPub.isDate(odata.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(odata.Tables[0].Rows[0]["HEndDate"]);
                System.Data.DataSet odataSub;
                // Detail rows share the header's HInterID. Sorting by HEntryID keeps list order
                // equal to entry order.
                string strSqlSub = "Select * from Sc_CheckToolsMaintainPlanBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ";
                odataSub = oCn.RunProcReturn(strSqlSub, "Sc_CheckToolsMaintainPlanBillSub");
                // Without this clear, each reload would append the new plan's rows after the old
                // ones.
                DetailColl.Clear();
                for (int i = 0; i < odataSub.Tables[0].Rows.Count; i++)
                {
                    // A new model is built for each row, reading columns by name. An absent column
                    // throws from the DataRow indexer and leaves this list partly rebuilt when the
                    // catch runs.
                    Model.ClsSc_CheckToolsMaintainPlanBillSub oSonModel = new Model.ClsSc_CheckToolsMaintainPlanBillSub();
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
                    // This first child table reads no HManagerID, unlike the record bill's.
                    oSonModel.HQty = ClsPub.isDoule(odataSub.Tables[0].Rows[i]["HQty"]);
                    DetailColl.Add(oSonModel);
                }

                System.Data.DataSet odataSub1;
                // Second child table, read in the same way. Each row adds the maintenance item id,
                // item text, part and claim columns.
                string strSqlSub1 = "Select * from Sc_CheckToolsMaintainPlanBillSub_Item Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ";
                odataSub1 = oCn.RunProcReturn(strSqlSub1, "Sc_CheckToolsMaintainPlanBillSub_Item");
                DetailColl1.Clear();
                for (int i = 0; i < odataSub1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_CheckToolsMaintainPlanBillSub_Item oSonModel = new Model.ClsSc_CheckToolsMaintainPlanBillSub_Item();
                    oSonModel.HInterID = ClsPub.isLong(odataSub1.Tables[0].Rows[i]["HInterID"]);
                    oSonModel.HEntryID = ClsPub.isLong(odataSub1.Tables[0].Rows[i]["HEntryID"]);
                    oSonModel.HBillNo_bak = ClsPub.isStrNull(odataSub1.Tables[0].Rows[i]["HBillNo_bak"]);
                    oSonModel.HCloseMan = ClsPub.isStrNull(odataSub1.Tables[0].Rows[i]["HCloseMan"]);
                    oSonModel.HEntryCloseDate = ClsPub.isDate(odataSub1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSonModel.HCloseType = ClsPub.isBool(odataSub1.Tables[0].Rows[i]["HCloseType"]);
                    // This list reads HRemark through ClsPub.isStrNull, where the first child list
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


                // Reached even when both child tables are empty, in which case both lists end up
                // empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message goes into sReturn and the exception is rethrown, so a caller gets
                // both. omodel can be half-updated if the failure came partway through mapping.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Sets HChecker to the current user name and HCheckDate to a server date on the header row
        /// whose HInterID matches the key. Doubling single quotes keeps the name inside one SQL
        /// string literal, and a null name is written as empty text. It reports true as soon as the
        /// statement runs, with no test of whether a row changed, and ignores HBillStatus and the
        /// loaded models.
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
