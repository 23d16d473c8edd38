/*
 * Loads one send goods bill into memory through the inherited oCn connection. The constructor
 * gives the base class its main and line table names, the web list view names, the report title
 * and the bill type code. ShowBill reads the header row from Sup_SendGoodsBillMain into omodel and
 * each matching Sup_SendGoodsBillSub row into DetailColl, both selected by HInterID. Those public
 * fields are shared and overwritten on every load, so callers should read them only after ShowBill
 * returns true.
 */
using System;
using System.Data;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Takes oCn and the key and title settings from ClsXt_BaseBill; this subclass only fills them
    /// and supplies ShowBill.
    /// </summary>
    public class Sup_SendGoodsBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the most recently loaded bill; the same object is refilled on each ShowBill
        /// call.
        /// </summary>
        public Model.Sup_SendGoodsBillMain omodel = new Model.Sup_SendGoodsBillMain();
        /// <summary>
        /// Line rows of the most recently loaded bill, rebuilt on each successful load.
        /// </summary>
        public System.Collections.Generic.List<Model.Sup_SendGoodsBillSub> DetailColl = new System.Collections.Generic.List<Model.Sup_SendGoodsBillSub>();

        public Sup_SendGoodsBill()
        {
            //List视图
            MvarItemKeyForWeb = "h_v_SU_POInStockBillMain_ForWeb";

            //List视图
            MvarItemKeySubForWeb = "h_v_SU_POInStockBillSub_ForWeb";

            //子表
            MvarItemKeySub = "Sup_SendGoodsBillSub";
            // No extra line tables are used, so these keys stay empty.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            //主表
            MvarItemKey = "Sup_SendGoodsBillMain";

            //表头 控制使用
            MvarReportTitle = "要货计划单";

            //当前单据长代码
            BillType = "1114";
            HBillSubType = "1114";
        }
        ~Sup_SendGoodsBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false with a not-found message when no header row matches; otherwise it fills
        /// omodel and DetailColl and returns true. Exceptions set sReturn to their message and are
        /// rethrown, so callers must handle both outcomes.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The code reads Tables[0] by index, so the second argument only labels the result
                // table and does not change which table is queried.
                DataSet oResultDs = (oCn).RunProcReturn("Select * from Sup_SendGoodsBillMain Where HInterID=" + lngBillKey.ToString(), "Cg_POInStockBillMain");

                // Returning here leaves omodel and DetailColl holding the previously loaded bill.
                if (oResultDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Typed columns are converted with ClsPub helpers; audit columns such as
                // HCheckDate and HMakeDate stay as trimmed strings.
                omodel.HYear = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(oResultDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(oResultDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(oResultDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oResultDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(oResultDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HCheckFlowID"]);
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
                omodel.HCloseType = Pub_Class.ClsPub.isBool(oResultDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oResultDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oResultDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HAddress = Pub_Class.ClsPub.isStrNull(oResultDs.Tables[0].Rows[0]["HAddress"]);
                omodel.HSupID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HSupID"]);
                omodel.HCurID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HCurID"]);
                omodel.HWHID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HWHID"]);
                omodel.HExRate = Pub_Class.ClsPub.isSingle(oResultDs.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HEmpID"]);
                // The HManagerID column is stored in the model property HMangerID.
                omodel.HMangerID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(oResultDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(oResultDs.Tables[0].Rows[0]["HInnerBillNo"]);

                // The line query reuses oResultDs; a header with no lines still succeeds with an
                // empty DetailColl.
                oResultDs = (oCn).RunProcReturn("Select * from Sup_SendGoodsBillSub Where HInterID=" + lngBillKey.ToString(), "Cg_POInStockBillSub");

                // Clearing first keeps lines from an earlier load from mixing with this bill's
                // lines.
                DetailColl.Clear();
                for (int i = 0; i < oResultDs.Tables[0].Rows.Count; i++)
                {
                    Model.Sup_SendGoodsBillSub sub = new Model.Sup_SendGoodsBillSub();

                    sub.HInterID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HInterID"]);
                    sub.HEntryID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HEntryID"]);
                    sub.HSourceInterID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HSourceInterID"]);
                    sub.HSourceEntryID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    sub.HSourceBillType = oResultDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    sub.HSourceBillNo = oResultDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    sub.HRelationQty = Pub_Class.ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HRelationQty"]);
                    sub.HRelationMoney = Pub_Class.ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HRelationMoney"]);
                    sub.HCloseMan = Pub_Class.ClsPub.isStrNull(oResultDs.Tables[0].Rows[i]["HCloseMan"]);
                    sub.HCloseType = Pub_Class.ClsPub.isBool(oResultDs.Tables[0].Rows[i]["HCloseType"]);
                    sub.HEntryCloseDate = Pub_Class.ClsPub.isDate(oResultDs.Tables[0].Rows[i]["HEntryCloseDate"]);
                    sub.HRemark = oResultDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // HState is converted from its trimmed text rather than from the raw value,
                    // unlike the other numeric columns.
                    sub.HState = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HState"].ToString().Trim());
                    sub.HMaterID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HMaterID"]);
                    sub.HUnitID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HUnitID"]);
                    sub.HQty = Pub_Class.ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HQty"]);
                    // Pass, bad and check quantities are copied as stored; nothing here checks
                    // them against HQty.
                    sub.HPassQty = Pub_Class.ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HPassQty"]);
                    sub.HBadQty = Pub_Class.ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HBadQty"]);
                    sub.HCheckQty = Pub_Class.ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HCheckQty"]);
                    sub.HPrice = Pub_Class.ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HPrice"]);
                    sub.HMoney = Pub_Class.ClsPub.isDoule(oResultDs.Tables[0].Rows[i]["HMoney"]);
                    // Each line carries its own warehouse ID alongside the header's HWHID.
                    sub.HWHID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HWHID"]);
                    // These three fields link the line to a purchase order line by internal ID,
                    // entry ID and bill number.
                    sub.HPOOrderInterID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HPOOrderInterID"]);
                    sub.HPOOrderEntryID = Pub_Class.ClsPub.isLong(oResultDs.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    sub.HPOOrderBillNo = Pub_Class.ClsPub.isStrNull(oResultDs.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    sub.HDate = Pub_Class.ClsPub.isDate(oResultDs.Tables[0].Rows[i]["HDate"]);
                    DetailColl.Add(sub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // The message is kept in sReturn before rethrowing, so a caller that catches can
                // still read it.
                sReturn = exp.Message;
                throw exp;
            }
        }
    }
}
