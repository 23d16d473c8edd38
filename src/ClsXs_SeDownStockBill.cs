/*
 * Loads one 下架通知单 by internal ID into a header model and a list of detail lines. The constructor
 * names the header and detail tables, two further objects used for the web, the report title and
 * the bill type codes on the base class. ShowBill runs two queries through the inherited oCn. The
 * header row fills omodel, and the detail rows refill DetailColl. Each detail line carries its own
 * quantities, amounts, HWHID and HSeOrder references, read exactly as stored.
 */
using System;
using System.Collections.Generic;
using DBUtility;

using Model;
using Pub_Class;
using System.Data;
namespace DAL
{
    /// <summary>
    /// 下架通知单
    /// </summary>
    public class ClsXs_SeDownStockBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header model that ShowBill overwrites in place; on a failed lookup it keeps the previous
        /// values.
        /// </summary>
        public ClsXs_SeDownStockBillMain omodel = new ClsXs_SeDownStockBillMain();

        /// <summary>
        /// Detail lines of the last loaded bill, rebuilt from scratch by each successful ShowBill
        /// call.
        /// </summary>
        public List<ClsXs_SeDownStockBillSub> DetailColl =
            new List<ClsXs_SeDownStockBillSub>();

        public ClsXs_SeDownStockBill()
        {
            // These two names are kept apart from MvarItemKey and MvarItemKeySub. ShowBill does
            // not use them and queries the base tables directly.
            MvarItemKeyForWeb = "h_v_Xs_SeDownStockBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Xs_SeDownStockBillSub_ForWeb";

            MvarItemKeySub = "Xs_SeDownStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // MvarItemKey and MvarItemKeySub name the same two tables that ShowBill selects from;
            // keep them in step if a table is renamed.
            MvarItemKey = "Xs_SeDownStockBillMain";

            MvarReportTitle = "下架通知单";
            // Bill type and sub type share one code.
            BillType = "1234";
            HBillSubType = "1234";

        }

        ~ClsXs_SeDownStockBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 通过关键字取得单据对象
        /// 单据类型见BillType,关键字为单据类型所对应的表的主键列值
        /// </summary>
        /// <param name="lngBillKey">关键字</param>
        /// <returns>是否找到单据</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsInfo;
                // The header lookup is keyed only on HInterID, so the key alone identifies the
                // bill.
                string sProc = "Select * from Xs_SeDownStockBillMain Where HInterID=" + lngBillKey;
                dsInfo = oCn.RunProcReturn(sProc, "Xs_SeDownStockBillMain");

                // Zero rows gives a false result with the not-found message; omodel and DetailColl
                // are left as they were.
                if (dsInfo.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //形成Model
                omodel.HYear = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsInfo.Tables[0].Rows[0]["HDate"]);
                // Header values come from row 0 only. HBillNo and the other ToString().Trim()
                // columns become empty strings when the database value is null.
                omodel.HBillNo = dsInfo.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsInfo.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsInfo.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = dsInfo.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsInfo.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsInfo.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsInfo.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsInfo.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsInfo.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsInfo.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsInfo.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsInfo.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsInfo.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsInfo.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsInfo.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsInfo.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // HAddress, HCusID, HWHID and HSeOrderBillNo_M are header-level columns; the
                // detail lines carry their own HWHID and HSeOrder fields separately.
                omodel.HAddress = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HAddress"]);
                omodel.HCusID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCusID"]);
                omodel.HWHID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HWHID"]);
                omodel.HSeOrderBillNo_M = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HSeOrderBillNo_M"]);
                omodel.HEmpID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HMangerID"]);
                omodel.HDeptID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HInnerBillNo"]);

                // The second query reuses the header key to fetch all detail rows, with no ORDER
                // BY, so list order follows the database.
                sProc = "Select * from Xs_SeDownStockBillSub Where HInterID=" + lngBillKey;
                dsInfo = oCn.RunProcReturn(sProc, "Xs_SeDownStockBillSub");

                // Emptying the list first means a reload replaces the lines instead of adding to
                // them. A bill with no detail rows yields an empty list and a true result.
                DetailColl.Clear();
                for (int i = 0; i < dsInfo.Tables[0].Rows.Count; i++)
                {
                    ClsXs_SeDownStockBillSub oModelDetail =
                         new ClsXs_SeDownStockBillSub();

                    oModelDetail.HInterID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HInterID"]);
                    oModelDetail.HEntryID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HEntryID"]);
                    oModelDetail.HSourceInterID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelDetail.HSourceEntryID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelDetail.HSourceBillType = dsInfo.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModelDetail.HSourceBillNo = dsInfo.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModelDetail.HRelationQty = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HRelationQty"]);
                    oModelDetail.HRelationMoney = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelDetail.HCloseMan = ClsPub.isStrNull(dsInfo.Tables[0].Rows[i]["HCloseMan"]);
                    oModelDetail.HCloseType = ClsPub.isBool(dsInfo.Tables[0].Rows[i]["HCloseType"]);
                    oModelDetail.HEntryCloseDate = ClsPub.isDate(dsInfo.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelDetail.HRemark = dsInfo.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModelDetail.HMaterID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HMaterID"]);
                    oModelDetail.HUnitID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HUnitID"]);
                    // HQtyMust and HQty are separate columns and are not compared here. HMoney is
                    // read as stored, not recomputed from HQty and HPrice, so a row storing 10,
                    // 2.5 and 24 keeps 24.
                    oModelDetail.HQtyMust = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HQtyMust"]);
                    oModelDetail.HQty = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HQty"]);
                    oModelDetail.HPrice = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HPrice"]);
                    oModelDetail.HMoney = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HMoney"]);
                    // Each line's HWHID comes from its own row and may differ from omodel.HWHID;
                    // nothing here reconciles the two.
                    oModelDetail.HWHID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HWHID"]);
                    oModelDetail.HSPID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HSPID"]);
                    oModelDetail.HSPGroupID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HSPGroupID"]);
                    oModelDetail.HBatchNo = ClsPub.isStrNull(dsInfo.Tables[0].Rows[i]["HBatchNo"]);
                    // Each line keeps its own HSeOrder internal ID, entry ID and bill number.
                    // These are not checked against the header's HSeOrderBillNo_M.
                    oModelDetail.HSeOrderInterID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oModelDetail.HSeOrderEntryID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oModelDetail.HSeOrderBillNo = ClsPub.isStrNull(dsInfo.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    DetailColl.Add(oModelDetail);
                }
                // Reached only when the header and every detail row were copied without an
                // exception.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception objException)
            {
                // sReturn receives the exception message and the exception is rethrown, so a
                // caller that catches it can still read the message. Data copied before the
                // failure stays in omodel and DetailColl.
                sReturn = objException.Message;
                throw objException;
            }
        }
    }
}
