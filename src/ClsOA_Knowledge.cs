/*
 * Loads one knowledge bill (type 4515) for display. It follows the same pattern as the other bill
 * loaders: the constructor registers OA_KnowledgeMain and OA_KnowledgeSub with the base bill
 * class. ShowBill fills omodel from the single header row and DetailColl from the entry rows that
 * share the requested HInterID. Both fields live as long as the object, and each successful
 * ShowBill call overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using System.Windows.Forms;
using Pub_Class;
using System.Data.SqlClient;

namespace DAL
{
    public class ClsOA_Knowledge : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded by ShowBill. Its fields are updated in place on each
        /// successful call.
        /// </summary>
        public ClsOA_KnowledgeMain omodel = new ClsOA_KnowledgeMain();
        /// <summary>
        /// Detail lines of the loaded bill, ordered by HEntryID. This list is emptied and refilled
        /// rather than reallocated.
        /// </summary>
        public List<ClsOA_KnowledgeSub> DetailColl = new List<ClsOA_KnowledgeSub>();
        public ClsOA_Knowledge()
        {
            // The same two table names are queried literally in ShowBill, so a rename has to
            // change both places.
            MvarItemKeySub = "OA_KnowledgeSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OA_KnowledgeMain";
           MvarReportTitle = "健康小知识";

            // The subtype is copied from BillType on the next line, so this assignment has to come
            // first.
            base.BillType = "4515";
            base.HBillSubType = BillType;
        }

        ~ClsOA_Knowledge()
        {
            DetailColl = null;

        }

        #region 显示单据

        /// <summary>
        /// If the header is not found, the method returns false before touching DetailColl, so
        /// lines from a previous call remain in the list.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // The header is looked up by HInterID, and any rows after the first are ignored.
                DataSet ds = oCn.RunProcReturn("Select * from OA_KnowledgeMain Where HInterID=" + lngBillKey, "OA_KnowledgeMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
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
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // HEmpID and HContext are the header columns specific to this bill. The columns
                // before them are the common bill header fields.
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HContext = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HContext"]);

                omodel.HDescription = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDescription"]);
                // This runs only after omodel has been filled. If it fails, the header belongs to
                // the new bill while the lines are still from the old one.
                DataSet dsDetail = oCn.RunProcReturn("Select * from OA_KnowledgeSub Where HInterID=" + lngBillKey + " order by HEntryID ", "OA_KnowledgeSub");
                // With zero detail rows, the list is left empty and the method still reports
                // success.
                DetailColl.Clear();

                for (int i = 0; i < dsDetail.Tables[0].Rows.Count; i++)
                {
                    ClsOA_KnowledgeSub omodelDetail = new ClsOA_KnowledgeSub();
                    omodelDetail.HInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = dsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = dsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(dsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(dsDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(dsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    // Unlike the notification bill, this bill's lines carry only the common entry
                    // columns.
                    omodelDetail.HRemark = dsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    DetailColl.Add(omodelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn gets the error text, but the exception is rethrown, so callers detect
                // failure by catching it rather than by a false result.
                sReturn = ex.Message;
                throw ex;
            }

        }

        #endregion
    }
}
