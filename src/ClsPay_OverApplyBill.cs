/*
 * Reads one stored bill by its HInterID from the Pay_OverApplyBillMain header table and the
 * Pay_OverApplyBillSub detail table into model objects. The constructor points the ClsXt_BaseBill
 * base at these tables and their web views and sets the report title and bill type. ShowBill runs
 * two queries through the inherited oCn connection, filling omodel from the header and DetailColl
 * from the detail rows. The results are exposed through those two public fields, which later calls
 * overwrite.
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
    /// An instance keeps only the most recently shown bill. omodel is updated field by field and
    /// DetailColl is emptied and refilled on each successful ShowBill.
    /// </summary>
    public class ClsPay_OverApplyBill : ClsXt_BaseBill
    {
        public ClsPay_OverApplyBillMain omodel = new ClsPay_OverApplyBillMain();
        /// <summary>
        /// Receives one entry per detail row, sorted by HEntryID, and starts empty until ShowBill
        /// runs.
        /// </summary>
        public List<ClsPay_OverApplyBillSub> DetailColl = new List< ClsPay_OverApplyBillSub>();


        public ClsPay_OverApplyBill()
        {

            // Names of the web views for the header and detail, stored on the base class.
            MvarItemKeyForWeb = "h_v_Pay_OverApplyBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Pay_OverApplyBillSub_ForWeb";

            // These match the header and detail table names queried in ShowBill. The unused extra
            // sub-table keys are set to empty strings.
            MvarItemKeySub = "Pay_OverApplyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_OverApplyBillMain";
            MvarReportTitle = "加班申请单";

            // BillType and HBillSubType share one code.
            BillType = "2209";
            HBillSubType = "2209";

        }

        ~ClsPay_OverApplyBill()
        {
            DetailColl = null;

        }



        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            DataSet OrdStaDs;

            try
            {
                // The numeric key is appended as text. If the query returned more than one header
                // row, only the first would be copied into omodel.
                OrdStaDs = oCn.RunProcReturn("Select * from Pay_OverApplyBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_OverApplyBillMain");
                // A missing header returns false before DetailColl is cleared, so a previously
                // loaded bill stays in both fields.
                if (OrdStaDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！"; return false;
                }
                // ClsPub helpers convert the typed columns. The text columns use
                // ToString().Trim(), so a database NULL becomes an empty string.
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
                // The approval, audit, close and delete dates are kept as trimmed strings, unlike
                // HDate, HBeginTime and HEndTime, which pass through ClsPub.isDate.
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
                omodel.HExplanation = ClsPub.isStrNull(OrdStaDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(OrdStaDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBeginTime = ClsPub.isDate(OrdStaDs.Tables[0].Rows[0]["HBeginTime"]);
                omodel.HEndTime = ClsPub.isDate(OrdStaDs.Tables[0].Rows[0]["HEndTime"]);

                // OrdStaDs now holds the detail rows, ordered by HEntryID. The header table is no
                // longer needed because its values were copied above.
                OrdStaDs = oCn.RunProcReturn("Select * from Pay_OverApplyBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Pay_OverApplyBillSub");

                // Emptied here so that DetailColl reflects only this bill's detail rows, even when
                // the instance is reused.
                DetailColl.Clear();

                // A bill with no detail rows skips the loop and still reports success with an
                // empty list.
                for (int i = 0; i < OrdStaDs.Tables[0].Rows.Count; i++)
                {
                    ClsPay_OverApplyBillSub amodel = new ClsPay_OverApplyBillSub();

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
                    // HBTimes and HETimes hold dates, while the rest and hour fields below are
                    // converted as single-precision values.
                    amodel.HBTimes = ClsPub.isDate(OrdStaDs.Tables[0].Rows[i]["HBTimes"]);
                    amodel.HETimes = ClsPub.isDate(OrdStaDs.Tables[0].Rows[i]["HETimes"]);
                    amodel.HRestFlag = ClsPub.isBool(OrdStaDs.Tables[0].Rows[i]["HRestFlag"]);
                    amodel.HRestTimes = ClsPub.isSingle(OrdStaDs.Tables[0].Rows[i]["HRestTimes"]);
                    amodel.HTimes = ClsPub.isSingle(OrdStaDs.Tables[0].Rows[i]["HTimes"]);
                    amodel.HRelTimes = ClsPub.isSingle(OrdStaDs.Tables[0].Rows[i]["HRelTimes"]);
                    // HWorkShop is read as text through isStrNull, like the close-man column.
                    amodel.HWorkShop = ClsPub.isStrNull(OrdStaDs.Tables[0].Rows[i]["HWorkShop"]);

                    DetailColl.Add(amodel);
                }

                sReturn = "显示单据成功！"; return true;

            }
            catch (Exception ex)
            {
                // The exception message is copied into the ref parameter before rethrowing, so the
                // caller's variable holds it even though the method does not return normally.
                sReturn = ex.Message; throw ex;
            }


        }

    }
}
