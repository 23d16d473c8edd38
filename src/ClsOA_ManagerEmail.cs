/*
 * Loads one manager mailbox bill (type 4516) for display. The constructor registers
 * OA_ManagerEmailMain and OA_ManagerEmailSub as the header and detail tables on the base bill
 * class. ShowBill reads the header row for a given HInterID into omodel, then reads that bill's
 * entry rows, ordered by HEntryID, into DetailColl. The same omodel and list are reused across
 * calls, so their contents always reflect the last bill that loaded successfully.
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
    public class ClsOA_ManagerEmail : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header fields of the loaded bill. ShowBill overwrites them in place instead of creating
        /// a new object.
        /// </summary>
        public ClsOA_ManagerEmailMain omodel = new ClsOA_ManagerEmailMain();
        /// <summary>
        /// Entry rows of the loaded bill. ShowBill clears and refills this list on success, and it
        /// is left unchanged when the header is missing.
        /// </summary>
        public List<ClsOA_ManagerEmailSub> DetailColl = new List<ClsOA_ManagerEmailSub>();
        public ClsOA_ManagerEmail()
        {
            // The header and detail names here are the ones used literally in the ShowBill
            // queries. The three additional sub keys are empty because this bill has one detail
            // table.
            MvarItemKeySub = "OA_ManagerEmailSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OA_ManagerEmailMain";
           MvarReportTitle = "总经理信箱";

            // Assigned before HBillSubType so that the copy on the next line picks up this code.
            base.BillType = "4516";
            base.HBillSubType = BillType;
        }

        ~ClsOA_ManagerEmail()
        {
            DetailColl = null;

        }

        #region 显示单据

        /// <summary>
        /// Returns false with a not-found message when no header row exists, and returns true once
        /// the header and all detail rows are loaded. Any other failure is rethrown to the caller.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // The numeric key is concatenated into the query. Only Rows[0] of the result is
                // used.
                DataSet ds = oCn.RunProcReturn("Select * from OA_ManagerEmailMain Where HInterID=" + lngBillKey, "OA_ManagerEmailMain");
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

                // HPhone and HContext are the header columns particular to this bill, read
                // alongside the shared bill header fields above.
                omodel.HPhone = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPhone"]);
                omodel.HContext = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HContext"]);

                omodel.HDescription = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDescription"]);
                // The detail read happens after the header assignments. An exception here leaves
                // omodel holding the new bill and DetailColl holding the old lines.
                DataSet dsDetail = oCn.RunProcReturn("Select * from OA_ManagerEmailSub Where HInterID=" + lngBillKey + " order by HEntryID ", "OA_ManagerEmailSub");
                // The list is cleared only at this point, so a not-found header never empties it.
                // A bill with no entry rows ends with an empty list.
                DetailColl.Clear();

                for (int i = 0; i < dsDetail.Tables[0].Rows.Count; i++)
                {
                    ClsOA_ManagerEmailSub omodelDetail = new ClsOA_ManagerEmailSub();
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
                    omodelDetail.HRemark = dsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    DetailColl.Add(omodelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is copied into sReturn before rethrowing, so a caller that catches
                // the exception can still read the text through the ref argument.
                sReturn = ex.Message;
                throw ex;
            }

        }

        #endregion
    }
}
