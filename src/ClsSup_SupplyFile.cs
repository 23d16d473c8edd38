/*
 * Loads one supplier file bill by its internal id. ShowBill reads the header row from
 * Sup_SupplyFileMain into omodel, then reads the detail rows from Sup_SupplyFileSub into
 * DetailColl. The constructor sets the inherited table and view names, the report title and bill
 * type 3311. Callers check the boolean result and sReturn, then read omodel and DetailColl, which
 * each call overwrites.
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
    public class ClsSup_SupplyFile : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill shown. ShowBill reuses this instance and overwrites each field
        /// it maps instead of creating a new one.
        /// </summary>
        public ClsSup_SupplyFileMain omodel = new ClsSup_SupplyFileMain();
        /// <summary>
        /// Detail lines of the last bill shown, in HEntryID order.
        /// </summary>
        public List<ClsSup_SupplyFileSub> DetailColl = new List<ClsSup_SupplyFileSub>();
        /// <summary>
        /// ShowBill neither fills nor reads this list.
        /// </summary>
        public List<ClsSup_SupplyFileSub> DetailColl_Source = new List<ClsSup_SupplyFileSub>();
        /// <summary>
        /// Returns false with a not-found message when no header row matches lngBillKey, and true
        /// with a success message otherwise. Any exception first puts its message in sReturn and is
        /// then rethrown, so the caller gets both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long and is appended unquoted, so for key 1001 the filter reads
                // HInterID=1001.
                DataSet oDs = this.oCn.RunProcReturn("Select * from Sup_SupplyFileMain Where HInterID=" + lngBillKey.ToString(), "Sup_SupplyFileMain");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    // All header fields come from the first row. Text columns go through
                    // ToString().Trim(), so a database NULL becomes an empty string, because
                    // DBNull.ToString() returns an empty string.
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
                    omodel.HNumber = oDs.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                    omodel.HName = oDs.Tables[0].Rows[0]["HName"].ToString().Trim();
                    omodel.HHelpCode = oDs.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                    omodel.HShortName = oDs.Tables[0].Rows[0]["HShortName"].ToString().Trim();
                    omodel.HCheckStatus = oDs.Tables[0].Rows[0]["HCheckStatus"].ToString().Trim();
                    omodel.HFoundDate = oDs.Tables[0].Rows[0]["HFoundDate"].ToString().Trim();
                    omodel.HSupStatusID = oDs.Tables[0].Rows[0]["HSupStatusID"].ToString().Trim();
                    omodel.HComScopeID = oDs.Tables[0].Rows[0]["HComScopeID"].ToString().Trim();
                    omodel.HComKindID = oDs.Tables[0].Rows[0]["HComKindID"].ToString().Trim();
                    omodel.HComTypeID = oDs.Tables[0].Rows[0]["HComTypeID"].ToString().Trim();
                    omodel.HComSortID = oDs.Tables[0].Rows[0]["HComSortID"].ToString().Trim();
                    omodel.HSupSortID = oDs.Tables[0].Rows[0]["HSupSortID"].ToString().Trim();
                    omodel.HSupTypeID = oDs.Tables[0].Rows[0]["HSupTypeID"].ToString().Trim();
                    omodel.HLawMan = oDs.Tables[0].Rows[0]["HLawMan"].ToString().Trim();
                    omodel.HLinkMan = oDs.Tables[0].Rows[0]["HLinkMan"].ToString().Trim();
                    omodel.HLinkPhone = oDs.Tables[0].Rows[0]["HLinkPhone"].ToString().Trim();
                    omodel.HFax = oDs.Tables[0].Rows[0]["HFax"].ToString().Trim();
                    omodel.HBankroll = oDs.Tables[0].Rows[0]["HBankroll"].ToString().Trim();
                    omodel.HBookNo = oDs.Tables[0].Rows[0]["HBookNo"].ToString().Trim();
                    omodel.HComTradeID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HComTradeID"]);
                    omodel.HCountry = oDs.Tables[0].Rows[0]["HCountry"].ToString().Trim();
                    omodel.HProvince = oDs.Tables[0].Rows[0]["HProvince"].ToString().Trim();
                    omodel.HCity = oDs.Tables[0].Rows[0]["HCity"].ToString().Trim();
                    omodel.HDeptID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HDeptID"]);
                    omodel.HManagerID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HManagerID"]);
                    omodel.HBookDate = oDs.Tables[0].Rows[0]["HBookDate"].ToString().Trim();
                    omodel.HCheckDate = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                    omodel.HBeginDate = oDs.Tables[0].Rows[0]["HBeginDate"].ToString().Trim();
                    omodel.HEndDate = oDs.Tables[0].Rows[0]["HEndDate"].ToString().Trim();
                    omodel.HBrand = oDs.Tables[0].Rows[0]["HBrand"].ToString().Trim();
                    omodel.HEmpCount = ClsPub.isLong(oDs.Tables[0].Rows[0]["HEmpCount"]);
                    omodel.HTaxNo = oDs.Tables[0].Rows[0]["HTaxNo"].ToString().Trim();
                    // HTaxRate is the only header field converted with ClsPub.isSingle. The other
                    // numeric fields here use isLong.
                    omodel.HTaxRate = ClsPub.isSingle(oDs.Tables[0].Rows[0]["HTaxRate"]);
                    omodel.HPostNo = oDs.Tables[0].Rows[0]["HPostNo"].ToString().Trim();
                    omodel.HComAddress = oDs.Tables[0].Rows[0]["HComAddress"].ToString().Trim();
                    omodel.HBankName = oDs.Tables[0].Rows[0]["HBankName"].ToString().Trim();
                    omodel.HBankAccNo = oDs.Tables[0].Rows[0]["HBankAccNo"].ToString().Trim();
                    omodel.HSellBound = oDs.Tables[0].Rows[0]["HSellBound"].ToString().Trim();
                    omodel.HSupID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HSupID"]);
                    // Details are queried only after the header is found. They are ordered by
                    // HEntryID, so DetailColl keeps entry order.
                    DataSet oDsSub = this.oCn.RunProcReturn("Select * from Sup_SupplyFileSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sup_SupplyFileSub");
                    // Clearing first keeps lines from a previously shown bill out of this one. A
                    // bill with no detail rows leaves DetailColl empty and still returns true.
                    this.DetailColl.Clear();
                    for (int i = 0; i < oDsSub.Tables[0].Rows.Count; i++)
                    {
                        // Each row gets a new ClsSup_SupplyFileSub, so entries in DetailColl never
                        // share an instance.
                        ClsSup_SupplyFileSub mod = new ClsSup_SupplyFileSub();
                        mod.HInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HInterID"]);
                        mod.HEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HEntryID"]);
                        mod.HSourceInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HSourceInterID"]);
                        mod.HSourceEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                        mod.HSourceBillType = oDsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                        mod.HSourceBillNo = oDsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                        // Relation quantity and money are converted with ClsPub.isDoule, while the
                        // line keys use isLong.
                        mod.HRelationQty = ClsPub.isDoule(oDsSub.Tables[0].Rows[i]["HRelationQty"]);
                        mod.HRelationMoney = ClsPub.isDoule(oDsSub.Tables[0].Rows[i]["HRelationMoney"]);
                        mod.HCloseMan = ClsPub.isStrNull(oDsSub.Tables[0].Rows[i]["HCloseMan"]);
                        mod.HCloseType = ClsPub.isBool(oDsSub.Tables[0].Rows[i]["HCloseType"]);
                        mod.HRemark = oDsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                        DetailColl.Add(mod);
                    }
                    // The success message is set only after both queries and the detail loop have
                    // finished.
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
        public ClsSup_SupplyFile()
        {
            // The ForWeb names refer to views and the plain keys to tables. Sub2 to Sub4 are left
            // empty.
            MvarItemKeyForWeb = "h_v_Sup_SupplyFileMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Sup_SupplyFileSub_ForWeb";
            MvarItemKeySub = "Sup_SupplyFileSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sup_SupplyFileMain";
            MvarReportTitle = "供应商档案";
            // BillType and HBillSubType are both set to 3311.
            BillType = "3311";
            HBillSubType = "3311";
        }
        ~ClsSup_SupplyFile()
        {
            // Drops the reference to the detail list when the object is finalized.
            DetailColl = null;
        }
    }
}
