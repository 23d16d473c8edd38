/*
 * Loads clue bills, a Crm_ClueBillMain header plus its Crm_ClueBillSub lines, into omodel and
 * DetailColl, and creates a bill of type 4001 from a given id through the stored procedure
 * h_p_Crm_SellChanceBill_Add. ShowBill must run before omodel or DetailColl hold a bill's data,
 * and each successful call replaces both. ProcessPlanBill_Add takes a new ID and bill number, runs
 * the procedure inside a transaction and commits only when the procedure's first result column is
 * 9. SQL is built as text, with string values passed through SqlText.
 */
using System;
using System.Data;
//引用自定义类
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace DAL
{
    public class ClsCrm_ClueBill : ClsXt_BaseBill
    {
        public Model.ClsCrm_ClueBillMain omodel = new Model.ClsCrm_ClueBillMain();
        /// <summary>
        /// Filled by ShowBill with one object per detail row, in HEntryID order; it is cleared only
        /// after the header row has been found.
        /// </summary>
        public List<ClsCrm_ClueBillSub> DetailColl = new List<ClsCrm_ClueBillSub>();
        /// <summary>
        /// Sets the table and view names, the report title, and both BillType and HBillSubType to
        /// "4014" for the base class.
        /// </summary>
        public ClsCrm_ClueBill()
        {
            MvarItemKeySub = "Crm_ClueBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKeySubForWeb = "h_v_Crm_ClueBillSub";
            MvarItemKeyForWeb = "h_v_Crm_ClueBillMain";
            MvarItemKey = "Crm_ClueBillMain";
            MvarReportTitle = "线索";
            BillType = "4014";
            HBillSubType = "4014";
        }

        ~ClsCrm_ClueBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles single quotes and maps null to an empty string, so a value like it's is written
        /// as it''s inside the caller's quotes.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Reads the header row with HInterID equal to lngBillKey, then its detail rows with a
        /// second query; the two reads are not in one transaction. Returns false with a not-found
        /// message when there is no header, and true once both are loaded.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ODs = oCn.RunProcReturn("Select * from Crm_ClueBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_ClueBillMain");
                if (ODs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(ODs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ODs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ODs.Tables[0].Rows[0]["HDate"]);
                // HBillNo, HRemark and the audit fields use ToString().Trim(), so a DBNull cell
                // becomes an empty string.
                omodel.HBillNo = ODs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ODs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ODs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ODs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ODs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ODs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ODs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ODs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ODs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ODs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ODs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ODs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ODs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ODs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ODs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ODs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HInfoFromID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HInfoFromID"]);
                omodel.HCusID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HCusID"]);
                omodel.HClueContext = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HClueContext"]);
                omodel.HLinkMan = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HLinkMan"]);
                omodel.HMovePhone = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HMovePhone"]);
                omodel.HOfficePhone = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HOfficePhone"]);
                omodel.HFax = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HFax"]);
                omodel.EMail = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["EMail"]);
                omodel.HAddress = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HAddress"]);
                omodel.HCusName = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HCusName"]);
                omodel.HMainEmpID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HMainEmpID"]);
                omodel.HMainDeptID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HMainDeptID"]);
                omodel.HMainBeginDate = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HMainBeginDate"]);
                omodel.HMainEndDate = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HMainEndDate"]);
                omodel.HMainNote = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HMainNote"]);
                // Detail rows are ordered by HEntryID so DetailColl lists the lines in entry
                // order; for example, entries 1, 2 and 3 become items 0, 1 and 2.
                DataSet oDs2 = oCn.RunProcReturn("Select * from Crm_ClueBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_ClueBillSub");
                // Clearing first stops a second ShowBill call from appending lines to those of the
                // previous bill; on the not-found path above this step is never reached, so the
                // old lines stay.
                DetailColl.Clear();
                for (int i = 0; i < oDs2.Tables[0].Rows.Count; i++)
                {
                    ClsCrm_ClueBillSub oO = new ClsCrm_ClueBillSub();
                    oO.HInterID = ClsPub.isLong(oDs2.Tables[0].Rows[i]["HInterID"]);
                    oO.HEntryID = ClsPub.isLong(oDs2.Tables[0].Rows[i]["HEntryID"]);
                    oO.HSourceInterID = ClsPub.isLong(oDs2.Tables[0].Rows[i]["HSourceInterID"]);
                    oO.HSourceEntryID = ClsPub.isLong(oDs2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oO.HSourceBillType = oDs2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oO.HSourceBillNo = oDs2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oO.HRelationQty = ClsPub.isDoule(oDs2.Tables[0].Rows[i]["HRelationQty"]);
                    oO.HRelationMoney = ClsPub.isDoule(oDs2.Tables[0].Rows[i]["HRelationMoney"]);
                    oO.HCloseMan = ClsPub.isStrNull(oDs2.Tables[0].Rows[i]["HCloseMan"]);
                    oO.HCloseType = ClsPub.isBool(oDs2.Tables[0].Rows[i]["HCloseType"]);
                    oO.HEntryCloseDate = ClsPub.isDate(oDs2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oO.HRemark = oDs2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oO.HEmpID = ClsPub.isLong(oDs2.Tables[0].Rows[i]["HEmpID"]);
                    oO.HDeptID = ClsPub.isLong(oDs2.Tables[0].Rows[i]["HDeptID"]);
                    oO.HBeginDate = ClsPub.isDate(oDs2.Tables[0].Rows[i]["HBeginDate"]);
                    oO.HEndDate = ClsPub.isDate(oDs2.Tables[0].Rows[i]["HEndDate"]);
                    oO.HNote = ClsPub.isStrNull(oDs2.Tables[0].Rows[i]["HNote"]);
                    DetailColl.Add(oO);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }



        /// <summary>
        /// Creates a bill of type 4001 from HICMOID by calling h_p_Crm_SellChanceBill_Add with a
        /// fresh ID, a fresh bill number and the current user name. Unlike the other methods it
        /// does not throw: every failure ends in a rollback and false, so callers must check the
        /// return value and sReturn.
        /// </summary>
        public bool ProcessPlanBill_Add(string HICMOID, ref string sReturn)
        {
            try
            {
                DataSet ODs;
                // The ID and bill number are fetched before BeginTran, so those two calls are
                // outside the transaction that the rollbacks below undo.
                Int64 HInterID = ClsPub.CreateBillID("4001", ref ClsPub.sExeReturnInfo);
                string HBillNo = ClsPub.CreateBillCode("4001", ref ClsPub.sExeReturnInfo, true);
                oCn.BeginTran();
                ODs = oCn.RunProcReturn("exec h_p_Crm_SellChanceBill_Add '" + SqlText(HICMOID) + "'," + HInterID.ToString() + ",'" + SqlText(HBillNo) + "','" + SqlText(ClsPub.CurUserName) + "'", "h_p_Crm_SellChanceBill_Add");
                // A null result or an empty first table rolls back and returns false without
                // setting sReturn, so sReturn keeps whatever it held before.
                if (ODs == null || ODs.Tables[0].Rows.Count == 0)
                {
                    oCn.RollBack();
                    return false;
                }
                // The first column of the first row is a status code and only 9 is taken as
                // success; any other value, say 0, copies the second column into sReturn as the
                // message and rolls back.
                if (ClsPub.isLong(ODs.Tables[0].Rows[0][0]) != 9)
                {
                    sReturn = ClsPub.isStrNull(ODs.Tables[0].Rows[0][1]);
                    oCn.RollBack();
                    return false;
                }
                // On success sReturn is not changed.
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Any exception ends here: the message goes to sReturn, the transaction is rolled
                // back and false is returned instead of rethrowing.
                sReturn = e.Message;
                oCn.RollBack();
                return false;
            }
        }

    }
}
