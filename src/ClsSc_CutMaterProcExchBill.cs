/*
 * Loads one scrap-material transfer bill by internal ID from a header table and a detail table
 * into public model fields for display. The constructor sets the inherited table names, report
 * title and bill type that the base class works with. ShowBill fills the reused omodel header,
 * then clears and refills DetailColl in entry order. A missing header gives false with a message
 * and leaves the previous contents untouched. Any exception is reported through sReturn and then
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Pub_Class;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Bill class for the Sc_CutMaterProcExchBillMain / Sc_CutMaterProcExchBillSub pair. The
    /// connection and key fields come from ClsXt_BaseBill.
    /// </summary>
    public class ClsSc_CutMaterProcExchBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 碎料流传单
        /// </summary>
        public Model.ClsSc_CutMaterProcExchBillMain omodel = new Model.ClsSc_CutMaterProcExchBillMain();
        /// <summary>
        /// Lines of the last shown bill, sorted by HEntryID. The same list object is reused across
        /// calls.
        /// </summary>
        public List<Model.ClsSc_CutMaterProcExchBillSub> DetailColl = new List<Model.ClsSc_CutMaterProcExchBillSub>();

        /// <summary>
        /// Sets only one detail table key. The other sub-table keys stay blank.
        /// </summary>
        public ClsSc_CutMaterProcExchBill()
        {
            MvarItemKeySub = "Sc_CutMaterProcExchBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_CutMaterProcExchBillMain";
            MvarReportTitle = "碎料流传单";
            // Only BillType is set here. This constructor leaves HBillSubType unassigned.
            BillType = "8501";
        }

        /// <summary>
        /// Drops the detail list reference when the object is finalized.
        /// </summary>
        ~ClsSc_CutMaterProcExchBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Works in the same order as the other bill loaders: header first, then detail lines. A
        /// database or conversion error sets sReturn and rethrows.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so only its digits reach the WHERE text.
                DataSet ods_Bill = oCn.RunProcReturn("Select * from Sc_CutMaterProcExchBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CutMaterProcExchBillMain");
                // This returns before any field is written, so omodel and DetailColl keep the data
                // of the last bill that loaded.
                if (ods_Bill.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Reads only the first header row. The columns are copied in table order, not in
                // dependency order, and no field depends on another.
                omodel.HYear = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ods_Bill.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ods_Bill.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods_Bill.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods_Bill.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackRemark = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HBackRemark"]);
                omodel.HBackDate = ods_Bill.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods_Bill.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods_Bill.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods_Bill.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ods_Bill.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods_Bill.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods_Bill.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods_Bill.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ods_Bill.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods_Bill.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // The header carries its own closing flag as a bool, separately from each line's
                // HCloseType below.
                omodel.HCloseType = ClsPub.isBool(ods_Bill.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods_Bill.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods_Bill.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // The main source fields link this bill to the bill it came from: type, ID, entry
                // and number.
                omodel.HMainSourceBillType = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HMainSourceBillNo"]);
                omodel.HPrintQty = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HPrintQty"]);
                omodel.HBatchNo = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HBatchNo"]);
                omodel.HDeptID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HDeptID"]);
                omodel.HMaterID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterProdID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HMaterProdID"]);
                // HInnerBillNo is kept as text, separately from HBillNo.
                omodel.HInnerBillNo = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HInnerBillNo"]);

                // Detail rows share the header's HInterID. ORDER BY HEntryID makes list position
                // follow entry number.
                DataSet ods_Detail = oCn.RunProcReturn("Select * from Sc_CutMaterProcExchBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CutMaterProcExchBillSub");
                // Clearing before filling stops lines from a previously shown bill from staying in
                // the list.
                DetailColl.Clear();
                // The loop adds one sub-model per returned row. Zero rows leave DetailColl empty
                // while ShowBill still succeeds.
                for (int i = 0; i < ods_Detail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_CutMaterProcExchBillSub otmpModel = new Model.ClsSc_CutMaterProcExchBillSub();
                    otmpModel.HInterID = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HInterID"]);
                    otmpModel.HBillNo_bak = ClsPub.isStrNull(ods_Detail.Tables[0].Rows[i]["HBillNo_bak"]);
                    otmpModel.HEntryID = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HEntryID"]);
                    otmpModel.HSourceInterID = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HSourceInterID"]);
                    otmpModel.HSourceEntryID = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HSourceEntryID"]);
                    otmpModel.HSourceBillType = ods_Detail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    otmpModel.HSourceBillNo = ods_Detail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    otmpModel.HRelationQty = ClsPub.isDoule(ods_Detail.Tables[0].Rows[i]["HRelationQty"]);
                    otmpModel.HRelationMoney = ClsPub.isDoule(ods_Detail.Tables[0].Rows[i]["HRelationMoney"]);
                    otmpModel.HCloseMan = ClsPub.isStrNull(ods_Detail.Tables[0].Rows[i]["HCloseMan"]);
                    otmpModel.HCloseType = ClsPub.isBool(ods_Detail.Tables[0].Rows[i]["HCloseType"]);
                    otmpModel.HEntryCloseDate = ClsPub.isDate(ods_Detail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    otmpModel.HRemark = ods_Detail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // These columns are turned into strings before conversion, while the earlier
                    // columns pass the raw field value. The quantity and weight become doubles,
                    // and the date goes through isDate.
                    otmpModel.HQty = ClsPub.isDoule(ods_Detail.Tables[0].Rows[i]["HQty"].ToString());
                    otmpModel.HDate = ClsPub.isDate(ods_Detail.Tables[0].Rows[i]["HDate"].ToString());
                    otmpModel.HWeight = ClsPub.isDoule(ods_Detail.Tables[0].Rows[i]["HWeight"].ToString());
                    // The _Cut, _Put and _Mater suffixes separate three kinds of ID stored on the
                    // same line. Each one is converted to a long on its own.
                    otmpModel.HSourceID_Cut = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HSourceID_Cut"].ToString());
                    otmpModel.HEmpID_Cut = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HEmpID_Cut"].ToString());
                    otmpModel.HBatchNo = ClsPub.isStrNull(ods_Detail.Tables[0].Rows[i]["HBatchNo"]);
                    otmpModel.HSourceID_Put = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HSourceID_Put"].ToString());
                    otmpModel.HEmpID_Put = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HEmpID_Put"].ToString());
                    otmpModel.HEmpID_Mater = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HEmpID_Mater"].ToString());
                    DetailColl.Add(otmpModel);
                }
                // Success is reported only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The caller receives both the exception text in sReturn and the rethrown
                // exception.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
