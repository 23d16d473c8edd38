/*
 * Loads one market-information bill, type 4012, from the database into memory, with its header row
 * going into omodel and its detail rows into DetailColl. The constructor sets the table keys,
 * report title and bill type on the ClsXt_BaseBill base. ShowBill then uses the inherited oCn
 * connection to read Crm_MarketInfoBillMain and Crm_MarketInfoBillSub by the same HInterID. Both
 * result fields are public and are reused from call to call, so callers should read them only
 * after ShowBill returns true.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
namespace DAL
{
    public class ClsCrm_MarketInfoBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded bill, a single instance overwritten field by field on each
        /// successful ShowBill and not reset when a bill is not found.
        /// </summary>
        public ClsCrm_MarketInfoBillMain omodel = new ClsCrm_MarketInfoBillMain();
        /// <summary>
        /// Detail rows in HEntryID order, rebuilt by ShowBill; a bill with no detail rows leaves it
        /// empty.
        /// </summary>
        public System.Collections.Generic.List<ClsCrm_MarketInfoBillSub> DetailColl = new System.Collections.Generic.List<ClsCrm_MarketInfoBillSub>();
        public ClsCrm_MarketInfoBill()
        {
            // The main and sub keys name the two tables ShowBill queries; the three extra detail
            // keys are emptied because this bill has a single detail table.
            MvarItemKeySub = "Crm_MarketInfoBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_MarketInfoBillMain";
            MvarReportTitle = "市场情报";
            BillType = "4012"; //单据类型(4012.是市场情报)
            HBillSubType = "4012";
        }

        ~ClsCrm_MarketInfoBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a not-found message when no header row matches lngBillKey, otherwise
        /// fills omodel and DetailColl and returns true. Query or column errors put the exception
        /// message in sReturn and are rethrown, so the caller gets both.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet osetmain = null;
                DataSet osetSub = null;

                // The header is read first so that a missing bill stops before any detail query
                // runs or DetailColl is touched.
                osetmain = oCn.RunProcReturn("Select * from Crm_MarketInfoBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_MarketInfoBillMain");

                if (osetmain.Tables[0].Rows.Count <= 0)  //'如果没有查询到数据，则返回
                {
                    // On this early return omodel and DetailColl still hold whatever an earlier
                    // call loaded.
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first header row is used, and a column named here that is absent from
                // the result makes the DataRow indexer throw into the catch.
                omodel.HYear = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(osetmain.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() come back as an empty string when the value
                // is DBNull, instead of going through a ClsPub converter.
                omodel.HBillNo = osetmain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(osetmain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = osetmain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates are kept as trimmed text,
                // unlike HDate, which goes through ClsPub.isDate.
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

                omodel.HEmpID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HInfoName = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HInfoName"]);
                omodel.HInfoFromID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HInfoFromID"]);
                omodel.HInfoTypeID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HInfoTypeID"]);
                omodel.HCounterWorkerID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HCounterWorkerID"]);
                omodel.HStatus = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HStatus"]);
                omodel.HInfoNote = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HInfoNote"]);
                omodel.HCouMeasure = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HCouMeasure"]);

                // Ordered by HEntryID, so DetailColl index 0 holds the lowest entry ID.
                osetSub = oCn.RunProcReturn("Select * from Crm_MarketInfoBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_MarketInfoBillSub");

                // Cleared first so rows from a previously shown bill do not stay in the list.
                DetailColl.Clear();
                // With three detail rows the index takes 0, 1 and 2; with none the loop body never
                // runs and ShowBill still succeeds.
                for (int Myloop = 0; Myloop <= osetSub.Tables[0].Rows.Count - 1; Myloop++)
                {
                    ClsCrm_MarketInfoBillSub oclsSub = new ClsCrm_MarketInfoBillSub();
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
                // The message reaches sReturn before the exception leaves the method.
                sReturn = err.Message;
                throw err;
            }

        }

    }
}
