/*
 * Loads one mould spot-check rule bill. ShowBill first fetches the header from
 * Sc_MouldDotCheckRuleBillMain by HInterID and copies it into omodel. It then fetches the entries
 * from Sc_MouldDotCheckRuleBillSub in HEntryID order into DetailColl. The constructor registers
 * these table names, the report title and the bill type with the ClsXt_BaseBill base, whose oCn
 * connection runs both queries. If the header is missing, the method returns false and leaves both
 * members as they were. Any other error is reported through sReturn and rethrown.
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
    public  class ClsSc_MouldDotCheckRuleBill : ClsXt_BaseBill
    {
        /// <summary>
        /// This header object is filled in place, field by field, each time ShowBill finds a
        /// matching row.
        /// </summary>
        public ClsSc_MouldDotCheckRuleBillMain omodel = new ClsSc_MouldDotCheckRuleBillMain();
        /// <summary>
        /// This entry list holds one item per sub-table row of the current bill and is emptied
        /// before each reload.
        /// </summary>
        public List<ClsSc_MouldDotCheckRuleBillSub> DetailColl = new List<ClsSc_MouldDotCheckRuleBillSub>();
        public ClsSc_MouldDotCheckRuleBill()
        {
            MvarItemKeySub = "Sc_MouldDotCheckRuleBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // The main key must match the header table queried in ShowBill, and MvarItemKeySub
            // must match the entry table.
            MvarItemKey = "Sc_MouldDotCheckRuleBillMain";
            MvarReportTitle = "模具点检规程单";
            // Only BillType is set here; HBillSubType is left as the base class has it.
            BillType = "3834";
        }
        /// <summary>
        /// The finalizer only releases the detail list reference when the object is collected.
        /// </summary>
        ~ClsSc_MouldDotCheckRuleBill()
        {
            DetailColl = null;
        }
        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DS;
                // The long key is appended directly into the WHERE clause. If several rows share
                // the key, only the first is used.
                DS = oCn.RunProcReturn("Select * from Sc_MouldDotCheckRuleBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldDotCheckRuleBillMain");
                if (DS.Tables[0].Rows.Count == 0)
                {
                    // The not-found message is returned with false so that callers can tell a
                    // missing bill from an exception, which is rethrown instead.
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // Unlike the plan bill, this header also reads its close flag through isBool.
                omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HMouldID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMouldID"]);
                // The begin and end dates are converted with isDate here, while the plan bill
                // keeps the same columns as text.
                omodel.HBeginDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HEndDate"]);
                omodel.HCycleUnit = DS.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HCheckCycle = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckCycle"]);
                // HExplanation and HInnerBillNo are read with ToString().Trim(), so a DBNull in
                // either becomes an empty string.
                omodel.HExplanation = DS.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = DS.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                #region 记录太大，分类下载，可过滤没用的字段
                // The second query reuses DS. The header row has already been copied into omodel,
                // so replacing DS loses nothing.
                DS = oCn.RunProcReturn("Select * from Sc_MouldDotCheckRuleBillSub Where HInterID=" + lngBillKey.ToString()+" order by HEntryID ", "Sc_MouldDotCheckRuleBillSub");
                DetailColl.Clear();
                // With zero entry rows the loop is skipped, and DetailColl stays empty after the
                // Clear call.
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldDotCheckRuleBillSub omodelDetail = new ClsSc_MouldDotCheckRuleBillSub();
                    omodelDetail.HInterID = ClsPub.isLong(DS.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(DS.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = DS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = DS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(DS.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(DS.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(DS.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(DS.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = DS.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Each rule entry carries both the numeric HDotCheckItemID and the
                    // HDotCheckItem text. The plan bill's entries carry only the text.
                    omodelDetail.HDotCheckItemID = ClsPub.isLong(DS.Tables[0].Rows[i]["HDotCheckItemID"]);
                    omodelDetail.HDotCheckItem = DS.Tables[0].Rows[i]["HDotCheckItem"].ToString().Trim();
                    omodelDetail.HDotCheckPart = DS.Tables[0].Rows[i]["HDotCheckPart"].ToString().Trim();
                    omodelDetail.HClaim = DS.Tables[0].Rows[i]["HClaim"].ToString().Trim();
                    omodelDetail.HManagerID = ClsPub.isLong(DS.Tables[0].Rows[i]["HManagerID"]);
                    DetailColl.Add(omodelDetail);
                }
                #endregion
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                // The exception message is written to sReturn before the rethrow, so a caller that
                // catches the exception also has the text.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
