/*
 * Loads one customer satisfaction survey bill from the database into memory: the header row from
 * Crm_CusServiceSurveyBillMain goes into omodel and its detail rows from
 * Crm_CusServiceSurveyBillSub go into DetailColl. The constructor fills in the table keys, report
 * title and bill type that the ClsXt_BaseBill base class works with. ShowBill reads through the
 * base class's oCn connection and matches both tables on HInterID, so a header and its detail
 * lines share one internal key. The instance keeps whatever the last successful ShowBill loaded,
 * so callers should read omodel and DetailColl only after it returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Model;
using Pub_Class;

namespace DAL
{
    public class ClsCrm_CusServiceSurveyBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model that ShowBill overwrites field by field. The same instance is reused across
        /// calls rather than replaced, so any field ShowBill does not set keeps its earlier value.
        /// </summary>
        public Model.ClsCrm_CusServiceSurveyBillMain omodel = new ClsCrm_CusServiceSurveyBillMain();

        /// <summary>
        /// Detail lines in HEntryID order. ShowBill clears this list before refilling it, so it
        /// holds one bill's lines at a time.
        /// </summary>
        public List<ClsCrm_CusServiceSurveyBillSub> DetailColl = new List<Model.ClsCrm_CusServiceSurveyBillSub>();

        public ClsCrm_CusServiceSurveyBill()
        {
            // Only one detail table name is set; the other three slots stay empty strings.
            MvarItemKeySub = "Crm_CusServiceSurveyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

             // Main table name, paired with MvarItemKeySub above. ShowBill names the same two
             // tables directly in its queries.
             MvarItemKey = "Crm_CusServiceSurveyBillMain";
             MvarReportTitle = "客户满意度调查单";
             //******导出单据时使用*****************************
             BillType = "4022";
        }

        ~ClsCrm_CusServiceSurveyBill()
        {
            DetailColl = null;

        }
        /// <summary>
        /// 显示单据（修改时用）
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so its text is plain digits with an optional minus sign. For
                // example, 1052 gives Where HInterID=1052 and selects that bill's header.
                DataSet oDataSet1 = oCn.RunProcReturn("Select * from Crm_CusServiceSurveyBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CusServiceSurveyBillMain");
                // No header row means no bill, so the method returns false before touching
                // DetailColl. On this path omodel and DetailColl still hold what an earlier call
                // loaded.
                if (oDataSet1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //***************表头字段*********
                omodel.HYear = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HYear"]);
                // Only the first returned row is read; any further rows with the same HInterID are
                // ignored.
                omodel.HPeriod = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet1.Tables[0].Rows[0]["HDate"]);
                // Plain text columns go through ToString().Trim(), which turns a DBNull value into
                // an empty string. Numeric, date and flag columns go through the ClsPub converters
                // instead.
                omodel.HBillNo = oDataSet1.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSet1.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet1.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates are kept as trimmed
                // strings, unlike HDate, which goes through isDate.
                omodel.HBackDate = oDataSet1.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet1.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet1.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet1.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDataSet1.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet1.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet1.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet1.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDataSet1.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet1.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDataSet1.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDataSet1.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet1.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //***************表头字段*********
                omodel.HEmpID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HDeptID"]);
                omodel.HSurveyNote = oDataSet1.Tables[0].Rows[0]["HSurveyNote"].ToString().Trim();
                // Mark and question totals are read as whole numbers through isLong. ShowBill only
                // loads them; it does not recompute them from the detail lines.
                omodel.HSumMark = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HSumMark"]);
                omodel.HMaxMark = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HMaxMark"]);
                omodel.HMinMark = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HMinMark"]);
                omodel.HAvgMark = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HAvgMark"]);
                omodel.HSumQuestion = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HSumQuestion"]);
                omodel.HUsequestion = ClsPub.isLong(oDataSet1.Tables[0].Rows[0]["HUsequestion"]);

                //**********表体部分************
                DataSet oDataSet2 = oCn.RunProcReturn("Select * from Crm_CusServiceSurveyBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_CusServiceSurveyBillSub");
                // Clearing first keeps lines from a previously shown bill out of the list. The
                // detail query orders by HEntryID, so list order follows entry order, and a bill
                // with no lines leaves the list empty.
                DetailColl.Clear();
                for (int i = 0; i < oDataSet2.Tables[0].Rows.Count; i++)
                {
                    // A new model object is created for each row, so every list entry is a
                    // separate object.
                    Model.ClsCrm_CusServiceSurveyBillSub omodelDetail = new Model.ClsCrm_CusServiceSurveyBillSub();
                    //***************表体和公共字段*********
                    omodelDetail.HInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = oDataSet2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = oDataSet2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(oDataSet2.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(oDataSet2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = oDataSet2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelDetail.HSurveyEmpID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSurveyEmpID"]);
                    omodelDetail.HSurveyDate = ClsPub.isDate(oDataSet2.Tables[0].Rows[i]["HSurveyDate"]);
                    omodelDetail.HSurveyCusID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSurveyCusID"]);
                    omodelDetail.HAnswerMan = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HAnswerMan"]);
                    omodelDetail.HUseFlag = ClsPub.isBool(oDataSet2.Tables[0].Rows[i]["HUseFlag"]);
                    omodelDetail.HSurveyMark = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSurveyMark"]);
                    omodelDetail.HSurveyStatus = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HSurveyStatus"]);
                    //***************表体和公共字段*********

                    DetailColl.Add(omodelDetail);

                }
                //**********表体部分************
                //**********************返回***************************
                sReturn = "显示单据成功！";
                // Success is reported only after both the header and the detail reads have
                // completed.
                return true;
            }
            catch (Exception er)
            {
                // The message goes into sReturn and the exception is still rethrown, so a caller
                // that catches it can read either one.
                sReturn = er.Message;
                throw er;
            }
        }




    }
}
