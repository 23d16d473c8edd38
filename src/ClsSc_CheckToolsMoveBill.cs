/*
 * Loads one bill from the Sc_CheckToolsStockBillMain header table and its Sub detail table into
 * memory, and stamps who checked it. ShowBill reads the header row matching HInterID into omodel,
 * then the detail rows ordered by HEntryID into DetailColl. CheckBill writes the current user and
 * the server date into the header table named by MvarItemKey. Both methods use the base-class
 * connection oCn cast to ClsSqlHelper, and report through sReturn as well as the return value.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Pub_Class;
using System.Collections.Generic;
using DBUtility;

namespace DAL
{
    public class ClsSc_CheckToolsMoveBill : ClsXt_BaseBill
    {
        /// <summary>
        /// The header uses the stock bill model type, to match the stock tables this class reads.
        /// </summary>
        public Model.ClsSc_CheckToolsStockBillMain omodel = new Model.ClsSc_CheckToolsStockBillMain();
        /// <summary>
        /// Detail rows rebuilt on each successful ShowBill in HEntryID order.
        /// </summary>
        public List<Model.ClsSc_CheckToolsStockBillSub> DetailColl = new List<Model.ClsSc_CheckToolsStockBillSub>();

        /// <summary>
        /// Points MvarItemKey and MvarItemKeySub at the stock bill tables, so CheckBill updates
        /// Sc_CheckToolsStockBillMain. The remaining sub keys are empty because only one detail
        /// table is used.
        /// </summary>
        public ClsSc_CheckToolsMoveBill()
        {
            MvarItemKeySub = "Sc_CheckToolsStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_CheckToolsStockBillMain";
            MvarReportTitle = "检具调拨单";
            BillType = "4105";
            HBillSubType = "4105";
        }

        /// <summary>
        /// Releases the DetailColl reference when the object is finalized.
        /// </summary>
        ~ClsSc_CheckToolsMoveBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Returns false with a not-found message when no header row matches lngBillKey; otherwise
        /// it fills omodel and DetailColl and returns true. Exceptions are copied into sReturn and
        /// then rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsStockBillMain");
                // Nothing has been assigned yet at this point, so omodel and DetailColl keep an
                // earlier bill's data after this return.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first row is used; HInterID identifies a single header.
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                // ToString().Trim() turns DBNull into an empty string and removes surrounding
                // spaces.
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Both warehouse ids, HWHID and HSCWHID, are kept on the header; each detail row
                // also carries its own HWHID and HSCWHID below.
                omodel.HWHID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HManagerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ods.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ods.Tables[0].Rows[0]["HRedBlueFlag"]);

                // If this query throws, omodel already holds the new header while DetailColl still
                // holds the previous bill's rows.
                DataSet subDs = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsStockBillSub");
                // Clearing first means calling ShowBill twice for a bill with 2 entries still
                // leaves 2 items.
                DetailColl.Clear();
                for (int i = 0; i < subDs.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_CheckToolsStockBillSub oSub = new Model.ClsSc_CheckToolsStockBillSub();

                    oSub.HInterID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HBillNo_bak = ClsPub.isStrNull(subDs.Tables[0].Rows[i]["HBillNo_bak"]);
                    oSub.HCloseMan = ClsPub.isStrNull(subDs.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(subDs.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HCloseType = ClsPub.isBool(subDs.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HRemark = subDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSub.HSourceInterID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = subDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = subDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(subDs.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(subDs.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HMaterID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HMaterID"]);
                    oSub.HPropertyID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HPropertyID"]);
                    oSub.HSecUnitID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate and the life fields go through isSingle, unlike the
                    // isDoule quantities.
                    oSub.HSecUnitRate = ClsPub.isSingle(subDs.Tables[0].Rows[i]["HSecUnitRate"]);
                    oSub.HUnitID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HUnitID"]);
                    oSub.HBatchNo = ClsPub.isStrNull(subDs.Tables[0].Rows[i]["HBatchNo"]);
                    // Quantity, price and money all go through isDoule, so any fractional part is
                    // carried into the model.
                    oSub.HQty = ClsPub.isDoule(subDs.Tables[0].Rows[i]["HQty"]);
                    oSub.HPrice = ClsPub.isDoule(subDs.Tables[0].Rows[i]["HPrice"]);
                    oSub.HMoney = ClsPub.isDoule(subDs.Tables[0].Rows[i]["HMoney"]);
                    oSub.HDesignLife = ClsPub.isSingle(subDs.Tables[0].Rows[i]["HDesignLife"]);
                    oSub.HLeaveLife = ClsPub.isSingle(subDs.Tables[0].Rows[i]["HLeaveLife"]);
                    oSub.HUseLife = ClsPub.isSingle(subDs.Tables[0].Rows[i]["HUseLife"]);
                    oSub.HWHID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HWHID"]);
                    oSub.HSPID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HSPID"]);
                    oSub.HSCWHID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HSCWHID"]);
                    oSub.HSCSPID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HSCSPID"]);
                    oSub.HSPGroupID = ClsPub.isLong(subDs.Tables[0].Rows[i]["HSPGroupID"]);
                    DetailColl.Add(oSub);
                }

                // This success text is set only after DetailColl has been rebuilt.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }

        /// <summary>
        /// Sets HChecker and HCheckDate on the header row of lngBillKey. It reports true whenever
        /// no exception occurs, since the update count is not read, so a key that matches no row
        /// still succeeds.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Doubling single quotes keeps a name such as a'b inside the quoted SQL literal; a
                // null user name becomes an empty string.
                string strChecker = (ClsPub.CurUserName ?? "").Replace("'", "''");
                string strDate = ClsPub.GetServerDate(-1);
                ((ClsSqlHelper)oCn).RunProc(" Update " + MvarItemKey + " set HChecker='" + strChecker + "',HCheckDate='" + strDate + "' Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }
    }
}
