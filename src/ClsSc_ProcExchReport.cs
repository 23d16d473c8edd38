/*
 * Loads one process-transfer-card report bill from the database into memory: a header row from
 * Sc_ProcExchReportMain goes into omodel, and its detail rows from Sc_ProcExchReportSub go into
 * DetailColl. The constructor records the two table names and the bill type code on the inherited
 * base-bill settings. ShowBill runs the header query first and stops with false if nothing
 * matches. Only after the header is copied does it query, clear and refill the detail list.
 * Callers read omodel and DetailColl after ShowBill returns true; both instances are reused and
 * overwritten on every call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;


using Pub_Class;
using Model;


namespace DAL
{
    /// <summary>
    /// 工序流转卡汇报类
    /// </summary>
    public class ClsSc_ProcExchReport:DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill most recently shown; ShowBill writes into this same instance rather
        /// than replacing it, so anyone holding the reference sees the new values.
        /// </summary>
        public Model.ClsSc_ProcExchReportMain omodel = new Model.ClsSc_ProcExchReportMain();
        /// <summary>
        /// Detail lines of the bill most recently shown, cleared and refilled by ShowBill in
        /// ascending HEntryID order, so list index follows entry order.
        /// </summary>
        public List<Model.ClsSc_ProcExchReportSub> DetailColl = new List<ClsSc_ProcExchReportSub>();

        /// <summary>
        /// Sets the header and detail table names and leaves the unused extra detail slots as empty
        /// strings; the names match the two tables ShowBill queries.
        /// </summary>
        public ClsSc_ProcExchReport()
            : base()
        {
            this.MvarItemKeySub = "Sc_ProcExchReportSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_ProcExchReportMain";
            this.MvarReportTitle = "工序流转卡汇报单";
            // BillType and HBillSubType are given the same code.
            this.BillType = "3773";
            this.HBillSubType = "3773";
        }
        /// <summary>
        /// Only drops the detail list reference when the object is collected; omodel is left as is.
        /// </summary>
        ~ClsSc_ProcExchReport()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回值</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref String sReturn)
        {
            // Any failure in the queries, a missing column or a value conversion lands in the
            // catch below.
            try
            {
                // lngBillKey is a long turned into text, so the key part of the query holds only
                // digits and a possible minus sign; only Tables[0] of the returned DataSet is
                // read.
                DataSet oDS = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcExchReportMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcExchReportMain");
                // Returning here happens before anything is overwritten, so omodel and DetailColl
                // still hold the previously shown bill and the detail query is never run.
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is copied; if more than one header row had the same HInterID, the
                // rest would be ignored.
                this.omodel.HInterID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HInterID"]);
                // ToString on a DBNull value gives an empty string, so a null text column becomes
                // "" and Trim removes padding such as that of fixed-width char columns.
                this.omodel.HBillNo = oDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HDate = ClsPub.isDate(oDS.Tables[0].Rows[0]["HDate"]);
                this.omodel.HYear = ClsPub.isLong(oDS.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(oDS.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = oDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(oDS.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HBillType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HMaker = oDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // The audit date columns from here on are kept as text, not parsed like HDate, so
                // they carry whatever format ToString produces for the stored value, or "" when
                // null.
                this.omodel.HMakeDate = oDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = oDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = oDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = oDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = oDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = oDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = oDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = oDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = oDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = oDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = oDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HICMOInterID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HICMOInterID"]);
                this.omodel.HICMOBillNo = oDS.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                this.omodel.HDeptID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HDeptNumber = oDS.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                this.omodel.HGroupID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HGroupID"]);
                this.omodel.HGroupNumber = oDS.Tables[0].Rows[0]["HGroupNumber"].ToString().Trim();
                this.omodel.HMaterID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HMaterNumber = oDS.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                this.omodel.HBatchNo = oDS.Tables[0].Rows[0]["HBatchNo"].ToString().Trim();
                this.omodel.HUnitID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HUnitID"]);
                this.omodel.HUnitNumber = oDS.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                this.omodel.HPlanQty = ClsPub.isDoule(oDS.Tables[0].Rows[0]["HPlanQty"]);
                this.omodel.HInStockQty = ClsPub.isDoule(oDS.Tables[0].Rows[0]["HInStockQty"]);
                this.omodel.HSumTimes = ClsPub.isSingle(oDS.Tables[0].Rows[0]["HSumTimes"]);
                this.omodel.HExplanation = oDS.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                this.omodel.HInnerBillNo = oDS.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                this.omodel.HMainSourceInterID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HMainSourceInterID"]);
                this.omodel.HMainSourceEntryID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HMainSourceEntryID"]);
                this.omodel.HMainSourceBillNo = oDS.Tables[0].Rows[0]["HMainSourceBillNo"].ToString().Trim();

                // Detail rows are filtered by the same header key and sorted by HEntryID, which
                // fixes the order of DetailColl.
                DataSet oDS1 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcExchReportSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcExchReportSub");
                // Clearing comes after the header copy and after the detail query, so a failed
                // detail query leaves the old lines in place while omodel already shows the new
                // header.
                DetailColl.Clear();
                // Zero detail rows is not an error: the list stays empty and ShowBill still
                // reports success.
                for (int i = 0; i < oDS1.Tables[0].Rows.Count; i++)
                {

                    // A new model object per row keeps the list entries independent of each other.
                    Model.ClsSc_ProcExchReportSub oSubModel = new Model.ClsSc_ProcExchReportSub();
                    oSubModel.HInterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HInterID"]);
                    oSubModel.HBillNo_bak = oDS1.Tables[0].Rows[i]["HBillNo_bak"].ToString().Trim();
                    oSubModel.HEntryID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HEntryID"]);
                    oSubModel.HSourceInterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HSourceInterID"]);
                    oSubModel.HSourceEntryID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSubModel.HSourceBillType = oDS1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSubModel.HSourceBillNo = oDS1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSubModel.HRelationQty = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HRelationQty"]);
                    oSubModel.HRelationMoney = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HRelationMoney"]);
                    oSubModel.HCloseMan = ClsPub.isStrNull(oDS1.Tables[0].Rows[i]["HCloseMan"]);
                    oSubModel.HCloseType = ClsPub.isBool(oDS1.Tables[0].Rows[i]["HCloseType"]);
                    oSubModel.HEntryCloseDate = ClsPub.isDate(oDS1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSubModel.HRemark = oDS1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSubModel.HProcID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HProcID"]);
                    oSubModel.HProcNumber = oDS1.Tables[0].Rows[i]["HProcNumber"].ToString().Trim();
                    oSubModel.HMaterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HMaterID"]);
                    oSubModel.HMaterNumber = oDS1.Tables[0].Rows[i]["HMaterNumber"].ToString().Trim();
                    oSubModel.HEmpID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HEmpID"]);
                    oSubModel.HEmpNumber = oDS1.Tables[0].Rows[i]["HEmpNumber"].ToString().Trim();
                    oSubModel.HSourceID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HSourceID"]);
                    oSubModel.HRelBeginDate = ClsPub.isDate(oDS1.Tables[0].Rows[i]["HRelBeginDate"]);
                    oSubModel.HRelEndDate = ClsPub.isDate(oDS1.Tables[0].Rows[i]["HRelEndDate"]);
                    oSubModel.HTimes = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HTimes"]);
                    oSubModel.HRate = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HRate"]);
                    oSubModel.HQty = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HQty"]);
                    oSubModel.HCheckQty = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HCheckQty"]);
                    oSubModel.HBadCount = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HBadCount"]);
                    oSubModel.HWasterQty = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HWasterQty"]);
                    oSubModel.HWasterQty2 = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HWasterQty2"]);
                    oSubModel.HWeight = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HWeight"]);
                    oSubModel.HPrice = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HPrice"]);
                    oSubModel.HMoney = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HMoney"]);
                    oSubModel.HBadPrirce = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HBadPrirce"]);
                    oSubModel.HBadMoney = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HBadMoney"]);
                    oSubModel.HWasterPrice = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HWasterPrice"]);
                    oSubModel.HWasterMoney = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HWasterMoney"]);
                    oSubModel.HQualityRate = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HQualityRate"]);
                    oSubModel.HSecUnitQty1 = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HSecUnitQty1"]);
                    oSubModel.HSecUnitRate1 = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HSecUnitRate1"]);
                    oSubModel.HSecUnitQty2 = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HSecUnitQty2"]);
                    oSubModel.HSecUnitRate2 = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HSecUnitRate2"]);
                    oSubModel.HUsingQty = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HUsingQty"]);
                    oSubModel.HSelfBadCount = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HSelfBadCount"]);
                    oSubModel.HPreBadCount = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HPreBadCount"]);
                    oSubModel.HPayMentQty = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HPayMentQty"]);
                    oSubModel.HOtherDeduct = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HOtherDeduct"]);
                    oSubModel.HRelPay = ClsPub.isSingle(oDS1.Tables[0].Rows[i]["HRelPay"]);
                    oSubModel.HOtherItem1 = oDS1.Tables[0].Rows[i]["HOtherItem1"].ToString().Trim();
                    oSubModel.HOtherItem2 = oDS1.Tables[0].Rows[i]["HOtherItem2"].ToString().Trim();
                    oSubModel.HOtherItem3 = oDS1.Tables[0].Rows[i]["HOtherItem3"].ToString().Trim();
                    oSubModel.HOtherItem4 = oDS1.Tables[0].Rows[i]["HOtherItem4"].ToString().Trim();
                    oSubModel.HOtherItem5 = oDS1.Tables[0].Rows[i]["HOtherItem5"].ToString().Trim();
                    oSubModel.HPackType = oDS1.Tables[0].Rows[i]["HPackType"].ToString().Trim();
                    oSubModel.HCheckEmpID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HCheckEmpID"]);
                    oSubModel.HProcPlanInterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HProcPlanInterID"]);
                    oSubModel.HProcPlanEntryID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    oSubModel.HProcPlanBillNo = oDS1.Tables[0].Rows[i]["HProcPlanBillNo"].ToString().Trim();
                    oSubModel.HICMOInterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HICMOInterID"]);
                    oSubModel.HICMOBillNo = oDS1.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    oSubModel.HWWOrderInterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HWWOrderInterID"]);
                    oSubModel.HWWOrderEntryID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    oSubModel.HWWOrderBillNo = oDS1.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();
                    oSubModel.HSeOrderInterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oSubModel.HSeOrderEntryID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oSubModel.HSeOrderBillNo = oDS1.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();
                    oSubModel.HProcExchInterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HProcExchInterID"]);
                    oSubModel.HProcExchEntryID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HProcExchEntryID"]);
                    oSubModel.HProcExchBillNo = oDS1.Tables[0].Rows[i]["HProcExchBillNo"].ToString().Trim();
                   
                    
                    // If a conversion throws on, say, the third row, DetailColl is left with the
                    // two lines already added and the exception goes to the catch.
                    this.DetailColl.Add(oSubModel);
                }
                // Success is reported only after both the header and all detail rows have been
                // copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // sReturn is passed by ref, so the message is written into the caller's variable
                // before the exception is rethrown; a caller that catches it can read both the
                // exception and sReturn.
                sReturn = er.Message;
                throw er;
            }

        }
    }
}
