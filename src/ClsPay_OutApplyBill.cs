/*
 * Loads one stored bill by its internal ID from the Pay_OutApplyBillMain header table and the
 * Pay_OutApplyBillSub detail table into in-memory models. The constructor sets the table and view
 * names, report title and bill type on the ClsXt_BaseBill base. ShowBill then uses the inherited
 * oCn connection to copy the header row into omodel and each detail row into DetailColl. Callers
 * read omodel and DetailColl after ShowBill returns true, and both are reused across calls on the
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// An instance holds one bill at a time. Each successful ShowBill overwrites the fields of
    /// omodel in place and refills DetailColl rather than creating new objects.
    /// </summary>
    public class ClsPay_OutApplyBill : ClsXt_BaseBill
    {
        public ClsPay_OutApplyBillMain omodel = new ClsPay_OutApplyBillMain();
        /// <summary>
        /// Holds the detail rows in HEntryID order as read by ShowBill. An empty list after a true
        /// result means the bill has no detail rows.
        /// </summary>
        public List< ClsPay_OutApplyBillSub> DetailColl = new List< ClsPay_OutApplyBillSub>();


        public ClsPay_OutApplyBill()
        {

            // Names of the header and detail web views, set here for the base class to use.
            MvarItemKeyForWeb = "h_v_Pay_OutApplyBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Pay_OutApplyBillSub_ForWeb";

            // MvarItemKeySub and MvarItemKey name the same tables that ShowBill queries. Only one
            // detail table is used, so the other three sub-table slots are empty strings.
            MvarItemKeySub = "Pay_OutApplyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_OutApplyBillMain";
            MvarReportTitle = "请假申请单";

            // The bill type and the sub type get the same code.
            BillType = "2221";
            HBillSubType = "2221";

        }

        ~ClsPay_OutApplyBill()
        {
            DetailColl = null;

        }



        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            DataSet OrdStaDs;

            try
            {
                // The key is an Int64, so its text is digits with at most a leading minus sign.
                // Only Rows[0] is read below, so if several header rows shared an HInterID, the
                // first one returned would be used.
                OrdStaDs = oCn.RunProcReturn("Select * from Pay_OutApplyBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_OutApplyBillMain");
                // Returning here leaves omodel and DetailColl holding whatever an earlier call
                // loaded, because nothing is cleared before this check.
                if (OrdStaDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！"; return false;
                }
                // Numeric, boolean and some date columns go through the ClsPub conversion helpers.
                // Plain text columns use ToString().Trim(), which turns a DBNull into an empty
                // string.
                omodel.HYear = ClsPub.isLong(OrdStaDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(OrdStaDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(OrdStaDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(OrdStaDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(OrdStaDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = OrdStaDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(OrdStaDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = OrdStaDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // HBackDate, HCheckDate, HMakeDate and the other audit dates are kept as trimmed
                // text. HDate, HBeginTime and HEndTime are converted with ClsPub.isDate instead.
                omodel.HBackDate = OrdStaDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = OrdStaDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = OrdStaDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = OrdStaDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = OrdStaDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = OrdStaDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = OrdStaDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = OrdStaDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = OrdStaDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = OrdStaDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(OrdStaDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = OrdStaDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = OrdStaDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HDeptID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[0]["HGroupID"]);
                omodel.HMangerID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[0]["HMangerID"]);
                omodel.HLeaveID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[0]["HLeaveID"]);
                omodel.HExplanation = ClsPub.isStrNull(OrdStaDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(OrdStaDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBeginTime = ClsPub.isDate(OrdStaDs.Tables[0].Rows[0]["HBeginTime"]);
                omodel.HEndTime = ClsPub.isDate(OrdStaDs.Tables[0].Rows[0]["HEndTime"]);

                // The DataSet variable is reused for the detail query because the header values
                // are already copied. The order by HEntryID clause fixes the order of DetailColl.
                OrdStaDs = oCn.RunProcReturn("Select * from Pay_OutApplyBillSub Where HInterID=" + lngBillKey.ToString()+ " order by HEntryID ", "Pay_OutApplyBillSub");

                   // Clearing before the loop stops a second ShowBill call on the same instance
                   // from appending its rows after the previous bill's rows.
                   DetailColl.Clear();

                // With zero detail rows the loop does nothing, and the method still returns true
                // with an empty DetailColl.
                for (int i = 0; i < OrdStaDs.Tables[0].Rows.Count; i++)
                {
                    ClsPay_OutApplyBillSub amodel = new ClsPay_OutApplyBillSub();

                    amodel.HInterID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[i]["HInterID"]);
                    amodel.HEntryID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[i]["HEntryID"]);
                    amodel.HSourceInterID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[i]["HSourceInterID"]);
                    amodel.HSourceEntryID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    amodel.HSourceBillType = OrdStaDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    amodel.HSourceBillNo = OrdStaDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                    amodel.HRelationQty = ClsPub.isDoule(OrdStaDs.Tables[0].Rows[i]["HRelationQty"]);
                    amodel.HRelationMoney = ClsPub.isDoule(OrdStaDs.Tables[0].Rows[i]["HRelationMoney"]);

                    amodel.HCloseMan = ClsPub.isStrNull(OrdStaDs.Tables[0].Rows[i]["HCloseMan"]);
                    amodel.HCloseType = ClsPub.isBool(OrdStaDs.Tables[0].Rows[i]["HCloseType"]);
                    amodel.HEntryCloseDate = ClsPub.isDate(OrdStaDs.Tables[0].Rows[i]["HEntryCloseDate"]);
                    amodel.HRemark = OrdStaDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    amodel.HEmpID = ClsPub.isLong(OrdStaDs.Tables[0].Rows[i]["HEmpID"]);
                    // HBTimes and HETimes are dates, while HRestTimes, HTimes and HRelTimes are
                    // single-precision numbers.
                    amodel.HBTimes = ClsPub.isDate(OrdStaDs.Tables[0].Rows[i]["HBTimes"]);
                    amodel.HETimes = ClsPub.isDate(OrdStaDs.Tables[0].Rows[i]["HETimes"]);
                    amodel.HRestFlag = ClsPub.isBool(OrdStaDs.Tables[0].Rows[i]["HRestFlag"]);
                    amodel.HRestTimes = ClsPub.isSingle(OrdStaDs.Tables[0].Rows[i]["HRestTimes"]);
                    amodel.HTimes = ClsPub.isSingle(OrdStaDs.Tables[0].Rows[i]["HTimes"]);
                    amodel.HRelTimes = ClsPub.isSingle(OrdStaDs.Tables[0].Rows[i]["HRelTimes"]);


                    DetailColl.Add(amodel);
                }

                sReturn = "显示单据成功！"; return true;

            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the caller's variable already holds the message
                // when the exception propagates.
                sReturn = ex.Message; throw ex;
            }


        }



    }
}
