/*
 * Loads one product-file record, bill type 4020, as a header in omodel plus ordered detail rows in
 * DetailColl. The constructor points the ClsXt_BaseBill base at Crm_ProductFileMain and
 * Crm_ProductFileSub and sets the report title and bill type. ShowBill reads the main row through
 * the inherited oCn, copies the common bill columns and the product columns into omodel, then
 * loads the sub rows sharing that HInterID. Unlike the two bills above, the constructor does not
 * assign HBillSubType. The result fields are public and reused between calls.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsCrm_ProductFile : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last product file loaded; not reset when ShowBill finds nothing.
        /// </summary>
        public ClsCrm_ProductFileMain omodel = new ClsCrm_ProductFileMain();
        /// <summary>
        /// Detail rows ordered by HEntryID; empty when the record has no detail rows.
        /// </summary>
        public System.Collections.Generic.List<ClsCrm_ProductFileSub> DetailColl = new System.Collections.Generic.List<ClsCrm_ProductFileSub>();
        public ClsCrm_ProductFile()
        {
            // The sub key matches the only detail table queried, and the other three detail keys
            // are blanked.
            MvarItemKeySub = "Crm_ProductFileSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_ProductFileMain";
            MvarReportTitle = "产品档案";
            // HBillSubType is not assigned here, so it keeps whatever the base class gives it.
            BillType = "4020";
        }

        ~ClsCrm_ProductFile()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns true after filling omodel and DetailColl for the row whose HInterID equals
        /// lngBillKey. It returns false with a not-found message when no main row exists. On an
        /// exception, the message goes to sReturn and the exception is rethrown.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet osetmain = null;
                DataSet osetSub = null;

                // The main row is queried first so a missing record ends the call before any
                // detail work.
                osetmain = oCn.RunProcReturn("Select * from Crm_ProductFileMain Where HInterID=" + lngBillKey.ToString(), "Crm_ProductFileMain");

                if (osetmain.Tables[0].Rows.Count <= 0)  //'如果没有查询到数据，则返回
                {
                    // omodel and DetailColl are left exactly as an earlier call filled them.
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is read; a column missing from the result makes the indexer throw and
                // the catch rethrow.
                omodel.HYear = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(osetmain.Tables[0].Rows[0]["HDate"]);
                // ToString().Trim() yields an empty string for a DBNull column, so these string
                // fields never become null.
                omodel.HBillNo = osetmain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(osetmain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = osetmain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = osetmain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = osetmain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = osetmain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = osetmain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = osetmain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = osetmain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = osetmain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = osetmain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = osetmain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = osetmain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(osetmain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = osetmain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = osetmain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Number, name and both model texts are trimmed strings; material, unit,
                // department and customer are read as long IDs.
                omodel.HNumber = osetmain.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = osetmain.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HModel = osetmain.Tables[0].Rows[0]["HModel"].ToString().Trim();
                omodel.HModel2 = osetmain.Tables[0].Rows[0]["HModel2"].ToString().Trim();
                omodel.HMaterID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HUnitID"]);
                omodel.HOutComDate = ClsPub.isDate(osetmain.Tables[0].Rows[0]["HOutComDate"]);
                omodel.HBarCode = osetmain.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HCusID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HCusID"]);
                // Work times and the maintenance hour and year figures go through ClsPub.isSingle,
                // while the free maintenance count uses isLong.
                omodel.HWorkTimes = ClsPub.isSingle(osetmain.Tables[0].Rows[0]["HWorkTimes"]);
                omodel.HFreeMaintainCount = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HFreeMaintainCount"]);
                omodel.HFirstMaintainHour = ClsPub.isSingle(osetmain.Tables[0].Rows[0]["HFirstMaintainHour"]);
                omodel.HAfterMaintainHour = ClsPub.isSingle(osetmain.Tables[0].Rows[0]["HAfterMaintainHour"]);
                omodel.HFreeMaintainYear = ClsPub.isSingle(osetmain.Tables[0].Rows[0]["HFreeMaintainYear"]);
                omodel.HFreeMaintainTime = ClsPub.isSingle(osetmain.Tables[0].Rows[0]["HFreeMaintainTime"]);
                omodel.HYQTNo = osetmain.Tables[0].Rows[0]["HYQTNo"].ToString().Trim();
                // HRunTimes is read through ClsPub.isDate, the same converter as HOutComDate.
                omodel.HRunTimes = ClsPub.isDate(osetmain.Tables[0].Rows[0]["HRunTimes"]);
                omodel.HStopCheck = ClsPub.isBool(osetmain.Tables[0].Rows[0]["HStopCheck"]);


                // Sub rows are tied to the header by HInterID and sorted by HEntryID, so list
                // order follows entry order.
                osetSub = oCn.RunProcReturn("Select * from Crm_ProductFileSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_ProductFileSub");

                // Cleared first so rows of a previously shown record are dropped.
                DetailColl.Clear();
                // Indices run 0 to Count-1, e.g. 0 to 3 for four rows; with none the list stays
                // empty and the method still returns true.
                for (int Myloop = 0; Myloop <= osetSub.Tables[0].Rows.Count - 1; Myloop++)
                {
                    ClsCrm_ProductFileSub oclsSub = new ClsCrm_ProductFileSub();
                    oclsSub.HInterID = ClsPub.isLong(osetSub.Tables[0].Rows[Myloop]["HInterID"]);
                    oclsSub.HEntryID = ClsPub.isLong(osetSub.Tables[0].Rows[Myloop]["HEntryID"]);

                    oclsSub.HSourceBillType = osetSub.Tables[0].Rows[Myloop]["HSourceBillType"].ToString().Trim();
                    oclsSub.HSourceInterID = ClsPub.isLong(osetSub.Tables[0].Rows[Myloop]["HSourceInterID"]);
                    oclsSub.HSourceBillNo = osetSub.Tables[0].Rows[Myloop]["HSourceBillNo"].ToString().Trim();
                    oclsSub.HSourceEntryID = ClsPub.isLong(osetSub.Tables[0].Rows[Myloop]["HSourceEntryID"]);

                    oclsSub.HRelationQty = ClsPub.isDoule(osetSub.Tables[0].Rows[Myloop]["HRelationQty"]);
                    oclsSub.HRelationMoney = ClsPub.isDoule(osetSub.Tables[0].Rows[Myloop]["HRelationMoney"]);
                    oclsSub.HCloseMan = ClsPub.isStrNull(osetSub.Tables[0].Rows[Myloop]["HCloseMan"]);
                    oclsSub.HCloseType = ClsPub.isBool(osetSub.Tables[0].Rows[Myloop]["HCloseType"]);
                    oclsSub.HEntryCloseDate = ClsPub.isDate(osetSub.Tables[0].Rows[Myloop]["HEntryCloseDate"]);
                    oclsSub.HRemark = osetSub.Tables[0].Rows[Myloop]["HRemark"].ToString().Trim();

                    DetailColl.Add(oclsSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // sReturn gets the error message before the exception leaves ShowBill.
                sReturn = err.Message;
                throw err;
            }

        }


    }
}
