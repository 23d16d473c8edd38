/*
 * Loads one entrust order bill into memory and generates PPBom bills from its lines, all through
 * the inherited oCn connection. ShowBill reads the header row from WW_EntrustOrderBillMain into
 * omodel and every matching WW_EntrustOrderBillSub row into DetailColl, both selected by HInterID.
 * Callers should read those shared public fields only after ShowBill returns true. GetWWOrderList
 * walks the lines of one order and calls AddPPBom for each, stopping at the first line that fails.
 * AddPPBom refuses a line that already has a Sc_PPBomBillSub row sourced from it; otherwise it
 * allocates a new ID and code and runs a stored procedure that builds the bill.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// Takes oCn and the MvarItemKey, report title and BillType settings from ClsXt_BaseBill; this
    /// subclass only fills those settings and adds the loading and generation logic.
    /// </summary>
    public class ClsWW_EntrustOrderBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill most recently loaded by ShowBill; the same instance is reused, so
        /// each load overwrites its fields rather than creating a new object.
        /// </summary>
        public Model.ClsWW_EntrustOrderBillMain omodel = new Model.ClsWW_EntrustOrderBillMain();
        /// <summary>
        /// One entry per line row of the most recently loaded bill, in the order the query returns
        /// them.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsWW_EntrustOrderBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsWW_EntrustOrderBillSub>();

        /// <summary>
        /// Points the base class at the main and line tables; the three extra line-table keys are
        /// left empty, and bill type and subtype get the same code.
        /// </summary>
        public ClsWW_EntrustOrderBill()
        {
            MvarItemKeySub = "WW_EntrustOrderBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "WW_EntrustOrderBillMain";
            MvarReportTitle = "委外订单";
            BillType = "1601";
            HBillSubType = "1601";
        }
        ~ClsWW_EntrustOrderBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a not-found message when no header row matches. Otherwise it fills
        /// omodel and DetailColl and returns true. On an exception it puts the message in sReturn
        /// and rethrows, so callers must both check the result and catch.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oResultDs = (oCn).RunProcReturn("Select * from WW_EntrustOrderBillMain Where HInterID=" + lngBillKey.ToString(), "WW_EntrustOrderBillMain");
                // This early return leaves omodel and DetailColl holding whatever an earlier call
                // loaded.
                if (oResultDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Typed columns go through ClsPub converters; text columns, including the audit
                // dates such as HCheckDate and HMakeDate, are kept as trimmed strings rather than
                // dates.
                omodel.HYear = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oResultDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oResultDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oResultDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oResultDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oResultDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oResultDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oResultDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oResultDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oResultDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oResultDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oResultDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oResultDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oResultDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oResultDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oResultDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oResultDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oResultDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oResultDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oResultDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HAddress = ClsPub.isStrNull(oResultDs.Tables[0].Rows[0]["HAddress"]);
                omodel.HSSID = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HSSID"]);
                omodel.HSupID = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HSupID"]);
                omodel.HCurID = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(oResultDs.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(oResultDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oResultDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HSSDate = ClsPub.isDate(oResultDs.Tables[0].Rows[0]["HSSDate"]);

                // The same variable is reused for the line query; a header with no lines still
                // returns true with an empty DetailColl.
                oResultDs = (oCn).RunProcReturn("Select * from WW_EntrustOrderBillSub Where HInterID=" + lngBillKey.ToString(), "WW_EntrustOrderBillSub");

                // Clearing first keeps a second ShowBill on the same instance from appending to
                // the previous bill's lines.
                DetailColl.Clear();
                for (int i = 0; i < oResultDs.Tables[0].Rows.Count; i++)
                {
                    Model.ClsWW_EntrustOrderBillSub sub = new Model.ClsWW_EntrustOrderBillSub();
                    sub.HInterID = ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HInterID"]);
                    sub.HEntryID = ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HEntryID"]);
                    sub.HSourceInterID = ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HSourceInterID"]);
                    sub.HSourceEntryID = ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    sub.HSourceBillType = oResultDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    sub.HSourceBillNo = oResultDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    sub.HRelationQty = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HRelationQty"]);
                    sub.HRelationMoney = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HRelationMoney"]);
                    sub.HCloseMan = ClsPub.isStrNull(oResultDs.Tables[0].Rows[i]["HCloseMan"]);
                    sub.HCloseType = ClsPub.isBool(oResultDs.Tables[0].Rows[i]["HCloseType"]);
                    sub.HEntryCloseDate = ClsPub.isDate(oResultDs.Tables[0].Rows[i]["HEntryCloseDate"]);
                    sub.HRemark = oResultDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    sub.HMaterID = ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HMaterID"]);
                    sub.HUnitID = ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HUnitID"]);
                    sub.HBomID = ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HBomID"]);
                    sub.HQty = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HQty"]);
                    sub.HPrice = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HPrice"]);
                    sub.HMoney = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HMoney"]);
                    // HTaxPrice and HTaxRate are read as single precision, while the other amounts
                    // use isDoule.
                    sub.HTaxPrice = ClsPub.isSingle(oResultDs.Tables[0].Rows[i]["HTaxPrice"]);
                    sub.HDiscountRate = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HDiscountRate"]);
                    sub.HRelTaxPrice = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HRelTaxPrice"]);
                    sub.HTaxRate = ClsPub.isSingle(oResultDs.Tables[0].Rows[i]["HTaxRate"]);
                    sub.HTaxMoney = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HTaxMoney"]);
                    sub.HlineTotal = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HlineTotal"]);
                    sub.HlineTotalBB = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HlineTotalBB"]);
                    sub.HDate = ClsPub.isDate(oResultDs.Tables[0].Rows[i]["HDate"]);
                    sub.HInStockQty = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HInStockQty"]);
                    sub.HInvoiceQty = ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HInvoiceQty"]);
                    sub.HSeOrderBillNo = ClsPub.isStrNull(oResultDs.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    sub.HSeOrderInterID = ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HSeOrderInterID"]);
                    sub.HSeOrderEntryID = ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HSeOrderEntryID"]);

                    DetailColl.Add(sub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        public bool GetWWOrderList(long sHInterID,ref string sReturn)
        {
            DataSet ds = new DataSet();
            ds = oCn.RunProcReturn("select * from WW_EntrustOrderBillSub where hinterid=" + sHInterID.ToString(), "WW_EntrustOrderBillSub");
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                sReturn = "委外订单未找到！";
                return false;
            }
            else
            {
                for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                {
                    // sReturn is passed through, so the caller sees AddPPBom's message for the
                    // failing line.
                    if(AddPPBom(ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]),
                        ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]),ref sReturn) == false)
                    {
                        sReturn = sReturn;
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Creates one PPBom bill for a single order line, identified by the sHInterID and
        /// sHEntryID pair. Returns false when that line was already used; otherwise it returns true
        /// once the procedure call returns, without reading any result from it.
        /// </summary>
        public bool AddPPBom(long sHInterID,long sHEntryID,ref string sReturn)
        {
            try
            {
                // Any Sc_PPBomBillSub row whose source pair matches this line counts as already
                // generated, which keeps a line from producing two bills.
                DataSet ds = oCn.RunProcReturn("select  * from Sc_PPBomBillSub Where HSourceInterID=" + sHInterID.ToString() + " and HSourceEntryID=" +
                                               sHEntryID.ToString(), "Sc_PPBomBillSub");

                if (ds.Tables[0].Rows.Count > 0)
                {
                    sReturn = "本单已经生成投料单！";
                    return false;
                }

                // The same bill type code is used to allocate both the internal ID and the visible
                // bill code; any messages from both calls go into the shared static
                // ClsPub.sExeReturnInfo.
                long NewID=ClsPub.CreateBillID("3720", ref ClsPub.sExeReturnInfo);
                string NewCode = ClsPub.CreateBillCode("3720", ref ClsPub.sExeReturnInfo, true);
                // The current user's name is passed to the procedure as the last argument.
                string Memp = ClsPub.CurUserName;

                // Numeric arguments are inlined as-is. Text arguments are wrapped in single quotes
                // with embedded quotes doubled, and null becomes an empty string, so a code ab'c
                // is sent as 'ab''c'.
                oCn.RunProc("exec h_p_Sc_AddPPBomByWWOrder " + sHInterID.ToString() + "," + sHEntryID.ToString() + "," +
                            NewID.ToString() + ",'" + (NewCode ?? "").Replace("'", "''") + "','" + (Memp ?? "").Replace("'", "''") + "'");
                return true;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
    }
}
