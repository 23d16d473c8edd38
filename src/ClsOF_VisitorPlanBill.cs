/*
 * Loads one visitor reception bill by its internal key into a main-record model and a single
 * detail list. ShowBill queries the main table and stops with false if there is no row. Otherwise
 * it copies the header columns into omodel, then replaces DetailColl with the detail rows in
 * HEntryID order. Errors go into sReturn and are rethrown. The constructor registers the main and
 * detail table names, two names ending in _ForWeb, the report title and the bill codes.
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
    /// Like the visitor registration bill, the loaded state is the public omodel and DetailColl
    /// fields. There is no second detail list here.
    /// </summary>
    public class ClsOF_VisitorPlanBill : DBUtility.ClsXt_BaseBill
    {
        public ClsOF_VisitorPlanBillMain omodel = new ClsOF_VisitorPlanBillMain();
        public List<ClsOF_VisitorPlanBillSub> DetailColl = new List<ClsOF_VisitorPlanBillSub>();
        public ClsOF_VisitorPlanBill()
        {
            // These two names are kept for a web-facing data source. ShowBill itself reads only
            // the base tables.
            MvarItemKeyForWeb = "h_v_OF_VisitorPlanBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_OF_VisitorPlanBillSub_ForWeb";
            MvarItemKeySub = "OF_VisitorPlanBillSub";
            // Empty because this bill has a single detail table, the only one ShowBill reads.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_VisitorPlanBillMain";
            MvarReportTitle = "来客接待";
            BillType = "7807";
            // BillType and HBillSubType carry the same code.
            HBillSubType = "7807";
        }

        ~ClsOF_VisitorPlanBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false, with nothing changed, when no main row has HInterID equal to lngBillKey.
        /// Otherwise it overwrites omodel, rebuilds DetailColl and returns true. An exception puts
        /// its message into the caller's sReturn and is rethrown.
        /// </summary>
        public override Boolean ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Only the first row of the result is used. HInterID is expected to pick out a
                // single bill.
                DataSet dsClsPub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from OF_VisitorPlanBillMain Where HInterID=" + lngBillKey.ToString(), "OF_VisitorPlanBillMain");
                // The check comes before any assignment, so a missing bill leaves omodel and
                // DetailColl as the previous successful call left them.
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
                // A NULL HBillNo becomes an empty string, since DBNull.Value.ToString() returns
                // "".
                omodel.HBillNo = dsClsPub.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsClsPub.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsClsPub.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Audit dates and names are stored as trimmed text, not as DateTime values.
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
                omodel.HCusName = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HCusName"]);
                // HCusQty is read as a long, while the visit start and end dates are kept as
                // strings through isStrNull.
                omodel.HCusQty = ClsPub.isLong(dsClsPub.Tables[0].Rows[0]["HCusQty"]);
                omodel.HVisitorBDate = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HVisitorBDate"]);
                omodel.HVisitorEDate = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HVisitorEDate"]);
                // Up to six visitors are held in fixed name and phone column pairs on the main
                // row. Each pair is read independently, so unused slots simply come back as
                // whatever isStrNull gives for those columns.
                omodel.HVisitorName1 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HVisitorName1"]);
                omodel.HLinkPhone1 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HLinkPhone1"]);
                omodel.HVisitorName2 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HVisitorName2"]);
                omodel.HLinkPhone2 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HLinkPhone2"]);
                omodel.HVisitorName3 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HVisitorName3"]);
                omodel.HLinkPhone3 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HLinkPhone3"]);
                omodel.HVisitorName4 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HVisitorName4"]);
                omodel.HLinkPhone4 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HLinkPhone4"]);
                omodel.HVisitorName5 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HVisitorName5"]);
                omodel.HLinkPhone5 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HLinkPhone5"]);
                omodel.HVisitorName6 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HVisitorName6"]);
                omodel.HLinkPhone6 = ClsPub.isStrNull(dsClsPub.Tables[0].Rows[0]["HLinkPhone6"]);

                //明细
                DataSet dsClsPub_Sub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from OF_VisitorPlanBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_VisitorPlanBillSub");
                // The list is cleared so that a second ShowBill call for another bill does not
                // keep the first bill's entries.
                DetailColl.Clear();
                // Rows arrive ordered by HEntryID, so list position follows entry ID. A bill with
                // no detail rows yields an empty list.
                for (int i = 0; i < dsClsPub_Sub.Tables[0].Rows.Count; i++)
                {
                    ClsOF_VisitorPlanBillSub omodelClsPub = new ClsOF_VisitorPlanBillSub();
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
                    // Each entry's start and end are split into separate date and time strings, so
                    // no date arithmetic happens here.
                    omodelClsPub.HBDate = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HBDate"]);
                    omodelClsPub.HBTime = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HBTime"]);
                    omodelClsPub.HEDate = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HEDate"]);
                    omodelClsPub.HETime = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HETime"]);
                    omodelClsPub.HNote = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HNote"]);
                    omodelClsPub.HEmpName = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HEmpName"]);
                    // The message user, message time and end flag are all copied as strings, with
                    // no conversion.
                    omodelClsPub.HMsgUser = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HMsgUser"]);
                    omodelClsPub.HMsgTime = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HMsgTime"]);
                    omodelClsPub.HMsgEndFlag = ClsPub.isStrNull(dsClsPub_Sub.Tables[0].Rows[i]["HMsgEndFlag"]);
                    DetailColl.Add(omodelClsPub);
                }
                // Set only after both the main row and all detail rows have been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The caller's ref sReturn keeps this message even though the exception is
                // rethrown.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
