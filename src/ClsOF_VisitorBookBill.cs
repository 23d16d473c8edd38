/*
 * Loads one visitor registration bill by its internal key into a main-record model and two detail
 * lists, and writes two single-column updates back to its main row. ShowBill reads the main row
 * first, then the rows of the two detail tables, each ordered by entry ID, and fills omodel,
 * DetailColl and DetailColl2, which stay on the instance for the caller to read afterwards.
 * SignBill stores the current user's name on the main row and CusOutBill stamps its leave time.
 * Each method builds its SQL by concatenation, runs it through oCn cast to ClsSqlHelper, reports
 * errors through sReturn and then rethrows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections.Generic;
using Model;
using Pub_Class;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// The table-name and bill-code settings are made in the constructor, and the loaded data lives
    /// in the three public fields below.
    /// </summary>
    public class ClsOF_VisitorBookBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Holds the main row of the last bill that ShowBill found. It is reused, not recreated, so
        /// after a "not found" result it still holds the previous bill's values.
        /// </summary>
        public ClsOF_VisitorBookBillMain omodel = new ClsOF_VisitorBookBillMain();
        /// <summary>
        /// Rows of OF_VisitorBookBillSub for the loaded bill, in HEntryID order; ShowBill clears it
        /// before it refills it.
        /// </summary>
        public List<ClsOF_VisitorBookBillSub> DetailColl = new List<ClsOF_VisitorBookBillSub>();
        /// <summary>
        /// Rows of OF_VisitorBookBillSub2 for the loaded bill, filled the same way as DetailColl
        /// but with card name and ID card columns.
        /// </summary>
        public List<ClsOF_VisitorBookBillSub2> DetailColl2 = new List<ClsOF_VisitorBookBillSub2>();
        public ClsOF_VisitorBookBill()
        {
            // Both detail table names are set here because ShowBill reads exactly these two
            // tables; the third and fourth keys are left empty.
            MvarItemKeySub = "OF_VisitorBookBillSub";
            MvarItemKeySub2 = "OF_VisitorBookBillSub2";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_VisitorBookBillMain";
            MvarReportTitle = "来客登记单";
            // BillType and HBillSubType carry the same code.
            BillType = "7802";
            HBillSubType = "7802";
        }

        ~ClsOF_VisitorBookBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false only when no main row has HInterID equal to lngBillKey. In that case
        /// nothing is cleared. Otherwise it overwrites omodel, replaces both detail lists and
        /// returns true. Any exception, such as a column missing from a SELECT * result, sets
        /// sReturn to the message and is rethrown. Because sReturn is passed by ref, the caller's
        /// variable keeps that message even though the call ends in an exception.
        /// </summary>
        public override Boolean ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so its ToString yields only digits and the WHERE clause takes
                // it as a number.
                DataSet dsClsPub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from OF_VisitorBookBillMain Where HInterID=" + lngBillKey.ToString(), "OF_VisitorBookBillMain");
                // This check runs before any field is assigned, so a missing bill leaves omodel
                // and both lists exactly as the previous call left them.
                if (dsClsPub.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsClsPub.Tables[0].Rows[0]["HDate"]);
                // DBNull.Value.ToString() returns an empty string, so a NULL HBillNo becomes ""
                // here rather than raising an error.
                omodel.HBillNo = dsClsPub.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsClsPub.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsClsPub.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // These audit dates are kept as text. If a column holds a DateTime, its text
                // follows the current culture's date format.
                omodel.HBackDate = dsClsPub.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsClsPub.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsClsPub.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsClsPub.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsClsPub.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsClsPub.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsClsPub.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsClsPub.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsClsPub.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsClsPub.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsClsPub.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsClsPub.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsClsPub.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HName = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HName"]);
                omodel.HCompName = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HCompName"]);
                omodel.HLinkPhone = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HIDCard = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HIDCard"]);
                // HEmpCount is read as a long, while the names, phone and car number go through
                // isStrNull.
                omodel.HEmpCount = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HEmpCount"]);
                omodel.HEmpName = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HEmpName"]);
                omodel.HTakeThings = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HTakeThings"]);
                omodel.HCarNo = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HCarNo"]);
                omodel.HDeptID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HEmpID"]);
                omodel.HReason = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HReason"]);
                omodel.HInComDate = ClsPub.isDate(dsClsPub.Tables[0].Rows[0]["HInComDate"]);
                omodel.HOutComDate = ClsPub.isDate(dsClsPub.Tables[0].Rows[0]["HOutComDate"]);
                omodel.HMainSourceBillType = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HMainSourceEntryID"]);
                // The HSignName column that SignBill writes is not among the columns copied into
                // omodel.
                omodel.HMainSourceBillNo = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HMainSourceBillNo"]);

                //明细
                DataSet dsClsPub_Sub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from OF_VisitorBookBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_VisitorBookBillSub");
                // The list is cleared first so that calling ShowBill repeatedly for different
                // bills does not mix in entries from an earlier bill.
                DetailColl.Clear();
                // Rows are added in the order the query returns them, ORDER BY HEntryID, so the
                // list index follows entry ID. An empty result leaves the list empty.
                for (int i = 0; i < dsClsPub_Sub.Tables[0].Rows.Count; i++)
                {
                    ClsOF_VisitorBookBillSub omodelClsPub = new ClsOF_VisitorBookBillSub();
                    omodelClsPub.HInterID = ClsPub.isLong(dsClsPub_Sub.Tables[0].Rows[i]["HInterID"]);
                    omodelClsPub.HEntryID = ClsPub.isLong(dsClsPub_Sub.Tables[0].Rows[i]["HEntryID"]);
                    omodelClsPub.HSourceInterID = ClsPub.isLong(dsClsPub_Sub.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelClsPub.HSourceEntryID = ClsPub.isLong(dsClsPub_Sub.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelClsPub.HSourceBillType = dsClsPub_Sub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelClsPub.HSourceBillNo = dsClsPub_Sub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelClsPub.HRelationQty = ClsPub.isDoule(dsClsPub_Sub.Tables[0].Rows[i]["HRelationQty"]);
                    omodelClsPub.HRelationMoney = ClsPub.isDoule(dsClsPub_Sub.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelClsPub.HCloseMan = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HCloseMan"]);
                    omodelClsPub.HCloseType = ClsPub.isBool(dsClsPub_Sub.Tables[0].Rows[i]["HCloseType"]);
                    omodelClsPub.HEntryCloseDate = ClsPub.isDate(dsClsPub_Sub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelClsPub.HRemark = dsClsPub_Sub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelClsPub.HBarCode = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HBarCode"]);
                    omodelClsPub.HCardCode = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HCardCode"]);
                    // HBookTime and HOutTime are converted with isDate, while HOutFlag is kept as
                    // a string.
                    omodelClsPub.HBookTime = ClsPub.isDate(dsClsPub_Sub.Tables[0].Rows[i]["HBookTime"]);
                    omodelClsPub.HOutTime = ClsPub.isDate(dsClsPub_Sub.Tables[0].Rows[i]["HOutTime"]);
                    omodelClsPub.HOutFlag = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HOutFlag"]);
                    DetailColl.Add(omodelClsPub);
                }
                //明细
                DataSet dsClsPub_Sub2 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from OF_VisitorBookBillSub2 Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_VisitorBookBillSub2");
                // Cleared for the same reason as DetailColl. The second detail table is read only
                // after the first loop has finished.
                DetailColl2.Clear();
                for (int i = 0; i < dsClsPub_Sub2.Tables[0].Rows.Count; i++)
                {
                    ClsOF_VisitorBookBillSub2 omodelClsPub = new ClsOF_VisitorBookBillSub2();
                    omodelClsPub.HInterID = ClsPub.isLong(dsClsPub_Sub2.Tables[0].Rows[i]["HInterID"]);
                    omodelClsPub.HEntryID = ClsPub.isLong(dsClsPub_Sub2.Tables[0].Rows[i]["HEntryID"]);
                    omodelClsPub.HSourceInterID = ClsPub.isLong(dsClsPub_Sub2.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelClsPub.HSourceEntryID = ClsPub.isLong(dsClsPub_Sub2.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelClsPub.HSourceBillType = dsClsPub_Sub2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelClsPub.HSourceBillNo = dsClsPub_Sub2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelClsPub.HRelationQty = ClsPub.isDoule(dsClsPub_Sub2.Tables[0].Rows[i]["HRelationQty"]);
                    omodelClsPub.HRelationMoney = ClsPub.isDoule(dsClsPub_Sub2.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelClsPub.HCloseMan = ClsPub.isStrNull(dsClsPub_Sub2.Tables[0].Rows[i]["HCloseMan"]);
                    omodelClsPub.HCloseType = ClsPub.isBool(dsClsPub_Sub2.Tables[0].Rows[i]["HCloseType"]);
                    omodelClsPub.HEntryCloseDate = ClsPub.isDate(dsClsPub_Sub2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelClsPub.HRemark = dsClsPub_Sub2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelClsPub.HCardName = ClsPub.isStrNull(dsClsPub_Sub2.Tables[0].Rows[i]["HCardName"]);
                    omodelClsPub.HIDCard = ClsPub.isStrNull(dsClsPub_Sub2.Tables[0].Rows[i]["HIDCard"]);
                    // Each Sub2 row becomes one list element, so a bill with three Sub2 rows
                    // yields DetailColl2.Count == 3.
                    DetailColl2.Add(omodelClsPub);
                }
                // sReturn is set to the success text only after both detail tables have loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before the rethrow so the caller's ref variable holds it
                // even when it only catches the exception.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Writes the current user name into HSignName of the main row whose hinterid equals
        /// lngBillKey. The result of RunProc is not examined, so the method returns true whenever
        /// no exception occurs. On success sReturn is left unchanged.
        /// </summary>
        public Boolean SignBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string user = ClsPub.CurUserName;
                // Each single quote is doubled so the name stays inside one SQL string literal,
                // for example a'b becomes a''b. A null user name is written as an empty string.
                string safeUser = user == null ? "" : user.Replace("'", "''");
                ((ClsSqlHelper)oCn).RunProc("update OF_VisitorBookBillMain set HSignName='" + safeUser + "'  where hinterid=" + lngBillKey.ToString());
                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Sets HOutComDate of the matching main row. It returns true unless RunProc throws and,
        /// like SignBill, leaves sReturn unchanged on success.
        /// </summary>
        public Boolean CusOutBill(long lngBillKey, ref string sReturn)
        {
            try
            {               
                ((ClsSqlHelper)oCn).RunProc("update OF_VisitorBookBillMain set HOutComDate=getdate() where hinterid=" + lngBillKey.ToString());
                return true;

            }
            catch (Exception ex)
            {
                // As in the other methods, the message reaches the caller through sReturn and the
                // exception is rethrown.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
