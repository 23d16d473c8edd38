/*
 * Loads one supplier-evaluation bill and its evaluation lines from the database into public fields
 * that callers read after ShowBill returns. The constructor gives the base class the table and
 * view keys, the report title and the bill type codes. ShowBill queries the main table by
 * HInterID, copies its first row into omodel, then rebuilds DetailColl from the detail table in
 * HEntryID order. The inherited oCn must be a ClsSqlHelper for the queries to run.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;

namespace DAL
{
    public class ClsSup_EvaluateBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded bill. It is reused and overwritten field by field on each
        /// successful ShowBill, so unassigned properties keep earlier values.
        /// </summary>
        public Model.ClsSup_EvaluateBillMain omodel = new Model.ClsSup_EvaluateBillMain();
        /// <summary>
        /// Evaluation lines of the loaded bill, cleared and refilled by ShowBill in HEntryID order.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSup_EvaluateBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsSup_EvaluateBillSub>();
        /// <summary>
        /// ShowBill neither reads nor changes this list.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSup_EvaluateBillSub> DetailColl_Source = new System.Collections.Generic.List<Model.ClsSup_EvaluateBillSub>();

        #region 构造函数
        //在构造函数初始化一些参数
        public ClsSup_EvaluateBill()
        {
            // The keys name the views and tables for this bill kind. ShowBill also writes the
            // table names straight into its SQL, so a rename has to change both places.
            base.MvarItemKeyForWeb = "h_v_Sup_EvaluateBillMain_ForWeb";
            base.MvarItemKeySubForWeb = "h_v_Sup_EvaluateBillSub_ForWeb";
            base.MvarItemKeySub = "Sup_EvaluateBillSub";
            // The second to fourth detail keys are empty because this bill reads a single detail
            // table.
            base.MvarItemKeySub2 = "";
            base.MvarItemKeySub3 = "";
            base.MvarItemKeySub4 = "";
            base.MvarItemKey = "Sup_EvaluateBillMain";
            base.MvarReportTitle = "供应商评估表";
            // BillType and HBillSubType get the same code string.
            base.BillType = "1504";
            base.HBillSubType = "1504";
        }
        /// <summary>
        /// The finalizer releases only DetailColl.
        /// </summary>
        ~ClsSup_EvaluateBill()
        {
            this.DetailColl = null;
        }
        #endregion


        #region 显示单据
        /// <summary>
        /// 显示单据
        /// </summary>

        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            // On failure the exception message is placed in sReturn and the exception is rethrown.
            try
            {

                // Only the first row is used. For example, a key of 7 produces the filter "Where
                // HInterID=7".
                DataSet DsBill = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sup_EvaluateBillMain Where HInterID=" + lngBillKey.ToString(), "Sup_EvaluateBillMain");
                // When the header is missing, the method returns false and omodel and DetailColl
                // keep their previous contents.
                if (DsBill.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

                // Numeric, date and boolean columns go through the ClsPub converters, while many
                // text columns use ToString().Trim(), so those values lose surrounding spaces.
                this.omodel.HYear = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(DsBill.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(DsBill.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(DsBill.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = DsBill.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(DsBill.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = DsBill.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = DsBill.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = DsBill.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = DsBill.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = DsBill.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = DsBill.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = DsBill.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = DsBill.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = DsBill.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = DsBill.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = DsBill.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(DsBill.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = DsBill.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = DsBill.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                // Evaluation header: HSchemeMark and HCheckMark are read through isLong and
                // HEvaluateMark through isSingle. The stored values are copied without any
                // recalculation.
                omodel.HSupID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HSupID"]);
                omodel.HSchemeID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HSchemeID"]);
                omodel.HSchemeType = DsBill.Tables[0].Rows[0]["HSchemeType"].ToString().Trim();
                omodel.HSchemeMark = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HSchemeMark"]);
                omodel.HCheckMark = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HCheckMark"]);
                omodel.HEvaluateMark = ClsPub.isSingle(DsBill.Tables[0].Rows[0]["HEvaluateMark"]);
                omodel.HEvaluateResult = DsBill.Tables[0].Rows[0]["HEvaluateResult"].ToString().Trim();
                omodel.HAdvice = DsBill.Tables[0].Rows[0]["HAdvice"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(DsBill.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = DsBill.Tables[0].Rows[0]["HExplanation"].ToString().Trim();

                // The detail lines are read after the header. Ordering by HEntryID makes the list
                // index follow the entry order.
                DataSet DsBillSub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sup_EvaluateBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sup_EvaluateBillSub");
                // The list is cleared first so that reloading does not append to the old lines. If
                // no rows come back, the list ends up empty.
                DetailColl.Clear();
                for (int i = 0; i < DsBillSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSup_EvaluateBillSub omodel2 = new Model.ClsSup_EvaluateBillSub();
                    omodel2.HInterID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HInterID"]);
                    omodel2.HEntryID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HEntryID"]);
                    omodel2.HSourceInterID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel2.HSourceEntryID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel2.HSourceBillType = DsBillSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel2.HSourceBillNo = DsBillSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodel2.HRelationQty = ClsPub.isDoule(DsBillSub.Tables[0].Rows[i]["HRelationQty"]);
                    omodel2.HRelationMoney = ClsPub.isDoule(DsBillSub.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel2.HCloseMan = ClsPub.isStrNull(DsBillSub.Tables[0].Rows[i]["HCloseMan"]);
                    omodel2.HCloseType = ClsPub.isBool(DsBillSub.Tables[0].Rows[i]["HCloseType"]);
                    omodel2.HEntryCloseDate = ClsPub.isDate(DsBillSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel2.HRemark = DsBillSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Per-target values: HRate, HMark, HEvaluateRate and HRelMark are each read
                    // through isSingle, and this method computes nothing from them.
                    omodel2.HSupTargetID = ClsPub.isLong(DsBillSub.Tables[0].Rows[i]["HSupTargetID"]);
                    omodel2.HEvaluateTarget = DsBillSub.Tables[0].Rows[i]["HEvaluateTarget"].ToString().Trim();
                    omodel2.HRate = ClsPub.isSingle(DsBillSub.Tables[0].Rows[i]["HRate"]);
                    omodel2.HMark = ClsPub.isSingle(DsBillSub.Tables[0].Rows[i]["HMark"]);
                    omodel2.HEvaluateRate = ClsPub.isSingle(DsBillSub.Tables[0].Rows[i]["HEvaluateRate"]);
                    omodel2.HRelMark = ClsPub.isSingle(DsBillSub.Tables[0].Rows[i]["HRelMark"]);
                 
                    DetailColl.Add(omodel2);
                }


                // The success text is set only after the header and every line have been copied.
                // An exception during the loop leaves DetailColl partly filled.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The exception is rethrown after sReturn is set, so callers get both the message
                // and the exception.
                throw ex;
            }
        }
        #endregion




    }


}
