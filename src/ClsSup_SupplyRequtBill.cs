/*
 * Loads one supplier qualification application by its internal id. ShowBill fills omodel from the
 * single Sup_SupplyRequtBillMain header row, then fills DetailColl from the matching
 * Sup_SupplyRequtBillSub rows. The constructor sets the table and view names, the report title and
 * bill type 1502. Both omodel and DetailColl are public and overwritten by each ShowBill call, so
 * callers read them right after a true result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;
using Pub_Control;

namespace DAL
{
    public class ClsSup_SupplyRequtBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last application shown. The same instance is reused, and each mapped field
        /// is overwritten on every successful call.
        /// </summary>
        public ClsSup_SupplyRequtBillMain omodel = new ClsSup_SupplyRequtBillMain();
        public List<ClsSup_SupplyRequtBillSub> DetailColl = new List<ClsSup_SupplyRequtBillSub>();
        /// <summary>
        /// ShowBill neither fills nor reads this list.
        /// </summary>
        public List<ClsSup_SupplyRequtBillSub> DetailColl_Source = new List<ClsSup_SupplyRequtBillSub>();
        /// <summary>
        /// Returns false and sets a not-found message when no header matches lngBillKey. On an
        /// exception it copies the message into sReturn before rethrowing, so sReturn is meaningful
        /// even when the call throws.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // For key 2002 the filter is HInterID=2002; the long is appended without quotes.
                DataSet oDs = this.oCn.RunProcReturn("Select * from Sup_SupplyRequtBillMain Where HInterID=" + lngBillKey.ToString(), "Sup_SupplyRequtBillMain");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    // Every header value comes from the first row. Text fields use
                    // ToString().Trim(), which turns a database NULL into an empty string.
                    omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                    omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                    omodel.HBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                    omodel.HBillSubType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillSubType"]);
                    omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                    omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                    omodel.HBillNo = oDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                    omodel.HBillStatus = ClsPub.isInt(oDs.Tables[0].Rows[0]["HBillStatus"]);
                    omodel.HCheckItemNowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                    omodel.HCheckItemNextID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                    omodel.HCheckFlowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckFlowID"]);
                    omodel.HRemark = oDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                    omodel.HBackDate = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                    omodel.HBacker = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                    omodel.HCheckDate = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = oDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                    omodel.HMaker = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                    omodel.HCloseDate = oDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = oDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                    omodel.HCloseType = ClsPub.isBool(oDs.Tables[0].Rows[0]["HCloseType"]);
                    omodel.HDeleteDate = oDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = oDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                    // These application details are kept as text, including HAcreage, and are
                    // trimmed like the shared audit fields above.
                    omodel.HInfoForm = oDs.Tables[0].Rows[0]["HInfoForm"].ToString().Trim();
                    omodel.HRequtType = oDs.Tables[0].Rows[0]["HRequtType"].ToString().Trim();
                    omodel.HAdvice = oDs.Tables[0].Rows[0]["HAdvice"].ToString().Trim();
                    omodel.HLicence = oDs.Tables[0].Rows[0]["HLicence"].ToString().Trim();
                    omodel.HAcreage = oDs.Tables[0].Rows[0]["HAcreage"].ToString().Trim();
                    omodel.HRatePayingNo = oDs.Tables[0].Rows[0]["HRatePayingNo"].ToString().Trim();
                    omodel.HProduct = oDs.Tables[0].Rows[0]["HProduct"].ToString().Trim();
                    omodel.HSuperiority = oDs.Tables[0].Rows[0]["HSuperiority"].ToString().Trim();
                    omodel.HAddress = oDs.Tables[0].Rows[0]["HAddress"].ToString().Trim();
                    omodel.HSupID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HSupID"]);
                    omodel.HBankroll = oDs.Tables[0].Rows[0]["HBankroll"].ToString().Trim();
                    omodel.HLawMan = oDs.Tables[0].Rows[0]["HLawMan"].ToString().Trim();
                    omodel.HBookDate = oDs.Tables[0].Rows[0]["HBookDate"].ToString().Trim();
                    omodel.HEmpCount = ClsPub.isLong(oDs.Tables[0].Rows[0]["HEmpCount"]);
                    omodel.HComScopeID = oDs.Tables[0].Rows[0]["HComScopeID"].ToString().Trim();
                    omodel.HComKindID = oDs.Tables[0].Rows[0]["HComKindID"].ToString().Trim();
                    omodel.HFax = oDs.Tables[0].Rows[0]["HFax"].ToString().Trim();
                    omodel.HLinkMan = oDs.Tables[0].Rows[0]["HLinkMan"].ToString().Trim();
                    omodel.HLinkPhone = oDs.Tables[0].Rows[0]["HLinkPhone"].ToString().Trim();
                    // HEmpID, HDeptID and HSchemeID are converted as longs, like HSupID and
                    // HEmpCount above.
                    omodel.HEmpID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HEmpID"]);
                    omodel.HDeptID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HDeptID"]);
                    omodel.HSchemeID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HSchemeID"]);
                    omodel.HExplanation = oDs.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                    // Detail rows are read only once the header exists, sorted by HEntryID, so
                    // list order matches entry order.
                    DataSet oDsSub = this.oCn.RunProcReturn("Select * from Sup_SupplyRequtBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sup_SupplyRequtBillSub");
                    // Emptied before filling so that lines from an earlier application do not
                    // remain. An application without detail rows still returns true with an empty
                    // list.
                    this.DetailColl.Clear();
                    for (int i = 0; i < oDsSub.Tables[0].Rows.Count; i++)
                    {
                        // Each detail row becomes its own new ClsSup_SupplyRequtBillSub before it
                        // is added.
                        ClsSup_SupplyRequtBillSub mod = new ClsSup_SupplyRequtBillSub();
                        mod.HInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HInterID"]);
                        mod.HEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HEntryID"]);
                        mod.HSourceInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HSourceInterID"]);
                        mod.HSourceEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                        mod.HSourceBillType = oDsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                        mod.HSourceBillNo = oDsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                        mod.HRelationQty = ClsPub.isDoule(oDsSub.Tables[0].Rows[i]["HRelationQty"]);
                        mod.HRelationMoney = ClsPub.isDoule(oDsSub.Tables[0].Rows[i]["HRelationMoney"]);
                        mod.HCloseMan = ClsPub.isStrNull(oDsSub.Tables[0].Rows[i]["HCloseMan"]);
                        mod.HCloseType = ClsPub.isBool(oDsSub.Tables[0].Rows[i]["HCloseType"]);
                        mod.HRemark = oDsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                        DetailColl.Add(mod);
                    }
                    // Reached only after both queries and the whole detail loop succeed.
                    sReturn = "显示单据成功！";
                    return true;
                }
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                throw E;
            }
        }
        public ClsSup_SupplyRequtBill()
        {
            // Web views and base tables are named separately; the extra detail keys Sub2 to Sub4
            // stay empty.
            MvarItemKeyForWeb = "h_v_Sup_SupplyRequtBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Sup_SupplyRequtBillSub_ForWeb";
            MvarItemKeySub = "Sup_SupplyRequtBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sup_SupplyRequtBillMain";
            MvarReportTitle = "供应商资质申请单";
            // Both the bill type and the subtype use the code 1502.
            BillType = "1502";
            HBillSubType = "1502";
        }
        ~ClsSup_SupplyRequtBill()
        {
            // Releases the detail list reference during finalization.
            DetailColl = null;
        }
    }
}
