/*
 * Loads one market-survey bill, type 4013, into memory, with the header row going into omodel and
 * the ordered detail rows into DetailColl. The constructor records the main and sub table keys,
 * report title and bill type on the ClsXt_BaseBill base. ShowBill reads Crm_MarketSurveyBillMain
 * through the inherited oCn, then Crm_MarketSurveyBillSub filtered by the same HInterID. The
 * survey adds score and question totals to the header and a surveyed person, customer, date, mark
 * and use flag to each detail row. Both result fields are public and persist between calls.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
namespace DAL
{
    public class ClsCrm_MarketSurveyBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill found; ShowBill overwrites its fields and leaves them unchanged
        /// when the bill is missing.
        /// </summary>
        public ClsCrm_MarketSurveyBillMain omodel = new ClsCrm_MarketSurveyBillMain();
        /// <summary>
        /// Detail rows of the loaded survey, one object per database row in HEntryID order.
        /// </summary>
        public System.Collections.Generic.List<ClsCrm_MarketSurveyBillSub> DetailColl = new System.Collections.Generic.List<ClsCrm_MarketSurveyBillSub>();
        public ClsCrm_MarketSurveyBill()
        {
            // Only one detail table is named, so the second to fourth sub keys are left empty;
            // bill type and subtype are both 4013.
            MvarItemKeySub = "Crm_MarketSurveyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_MarketSurveyBillMain";
            MvarReportTitle = "市场调查单";
            BillType = "4013";
            HBillSubType = "4013";
        }

        ~ClsCrm_MarketSurveyBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Fills omodel and DetailColl for the bill whose HInterID equals lngBillKey and returns
        /// true. It returns false with a not-found message when the header query yields no row. Any
        /// exception sets sReturn to its message and is thrown again.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet osetmain = null;
                DataSet osetSub = null;

                // Header before details, so an unknown key returns before the detail query and
                // before DetailColl is cleared.
                osetmain = oCn.RunProcReturn("Select * from Crm_MarketSurveyBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_MarketSurveyBillMain");

                if (osetmain.Tables[0].Rows.Count <= 0)  //'如果没有查询到数据，则返回
                {
                    // omodel and DetailColl keep the data of any bill loaded earlier.
                    sReturn = "单据未找到！";
                    return false;
                }

                // Reads the first header row only, and each named column must exist in the result
                // set or the indexer throws.
                omodel.HYear = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(osetmain.Tables[0].Rows[0]["HDate"]);
                // ToString().Trim() turns a DBNull column into an empty string, so these text
                // fields are never null.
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

                omodel.HEmpID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HDeptID"]);
                // The survey totals, maximum, minimum and average marks and question counts are
                // all converted with ClsPub.isLong into the model's fields.
                omodel.HSumMark = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HSumMark"]);
                omodel.HMaxMark = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HMaxMark"]);
                omodel.HMinMark = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HMinMark"]);
                omodel.HAvgMark = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HAvgMark"]);
                omodel.HSumQuestion = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HSumQuestion"]);
                omodel.HUsequestion = ClsPub.isLong(osetmain.Tables[0].Rows[0]["HUsequestion"]);
                omodel.HSurveyContext = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HSurveyContext"]);
                omodel.HNowStatus = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HNowStatus"]);
                omodel.HSurveyNote = ClsPub.isStrNull(osetmain.Tables[0].Rows[0]["HSurveyNote"]);

                // Detail rows share the header's HInterID and come back sorted by HEntryID.
                osetSub = oCn.RunProcReturn("Select * from Crm_MarketSurveyBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_MarketSurveyBillSub");

                // Emptied before the loop so a bill shown earlier leaves no rows behind.
                DetailColl.Clear();
                // Walks indices 0 through Count-1, for example 0 and 1 for two rows, and skips the
                // body when the survey has no detail rows.
                for (int Myloop = 0; Myloop <= osetSub.Tables[0].Rows.Count - 1; Myloop++)
                {
                    ClsCrm_MarketSurveyBillSub oclsSub = new ClsCrm_MarketSurveyBillSub();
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


                    // Per-row survey fields follow the common source and close columns.
                    oclsSub.HSurveyEmpID = ClsPub.isLong(osetSub.Tables[0].Rows[Myloop]["HSurveyEmpID"]);
                    oclsSub.HSurveyCusID = ClsPub.isLong(osetSub.Tables[0].Rows[Myloop]["HSurveyCusID"]);
                    oclsSub.HSurveyDate = ClsPub.isDate(osetSub.Tables[0].Rows[Myloop]["HSurveyDate"]);
                    oclsSub.HAnswerMan = ClsPub.isStrNull(osetSub.Tables[0].Rows[Myloop]["HAnswerMan"]);
                    oclsSub.HSurveyStatus = ClsPub.isStrNull(osetSub.Tables[0].Rows[Myloop]["HSurveyStatus"]);
                    oclsSub.HSurveyMark = ClsPub.isLong(osetSub.Tables[0].Rows[Myloop]["HSurveyMark"]);
                    oclsSub.HUseFlag = ClsPub.isBool(osetSub.Tables[0].Rows[Myloop]["HUseFlag"]);


                    DetailColl.Add(oclsSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // sReturn carries the error text even though the exception still propagates.
                sReturn = err.Message;
                throw err;
            }

        }

    }
}
