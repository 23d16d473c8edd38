/*
 * Loads a return-material notice (退料通知单) from the Cg_POInStockBillMain and Cg_POInStockBillSub
 * tables into a header model and a detail list, and runs source-order write-back procedures for
 * it. The class inherits its connection oCn and its table-key fields from
 * DBUtility.ClsXt_BaseBill. The constructor points those keys at the same tables the receiving
 * notice class uses and tags the bill as type and subtype 1105. ShowBill fills omodel and
 * DetailColl. DeleteRelation and AddNewRelation choose a procedure from
 * omodel.HMainSourceBillType, so the header must be loaded or set before either of them is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsCg_POInStockBackBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 主表
        /// </summary>
        public Model.ClsCg_POInStockBackBillMain omodel = new Model.ClsCg_POInStockBackBillMain();

        /// <summary>
        /// 明细表
        /// </summary>
        public List<Model.ClsCg_POInStockBackBillSub> DetailColl = new List<Model.ClsCg_POInStockBackBillSub>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsCg_POInStockBackBill()
        {
            // These keys name the same main and detail tables as the receiving notice; only the
            // BillType and HBillSubType values set below tell the two bill kinds apart.
            MvarItemKeySub = "Cg_POInStockBillSub";
            // Only one detail table is used, so the extra detail keys stay empty.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Cg_POInStockBillMain";
            MvarReportTitle = "退料通知单";
            // BillType and HBillSubType carry the same value here; the receiving notice class
            // writes a different value against the same tables.
            BillType = "1105";
            HBillSubType = "1105";
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsCg_POInStockBackBill()
        {
            // The finalizer drops the detail list reference; the header model is not touched.
            DetailColl = null;
        }

        //实现源单更新的函数
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            // Only the header's source bill type picks the procedure: purchase order (采购订单) and
            // outsourcing order (委外订单) each have their own delete-side procedure. Any other value,
            // including an empty type on a header that was never loaded, runs nothing and returns
            // quietly. These are the _Back_ procedures, separate from those the receiving notice
            // calls.
            try
            {
                //退料通知单删除单据更新
                if (this.omodel.HMainSourceBillType == "采购订单")
                {
                    // The bill key is the procedure's only argument. sReturn is never written on
                    // this path.
                    oCn.RunProc("exec h_p_Cg_UpDatePOOrderRelation_Back_Del " + lngBillKey.ToString());
                }
                else if (this.omodel.HMainSourceBillType == "委外订单")
                {
                    oCn.RunProc("exec h_p_WW_UpDateEntrustOrderRelation_Back_Del " + lngBillKey.ToString());
                }
                else
                {

                }

            }
            catch (Exception er)
            {
                // A procedure failure reaches the caller as an exception; sReturn keeps whatever
                // it held before the call.
                throw er;
            }
        }

        /// <summary>
        /// Add-side counterpart of DeleteRelation: it uses the same source-type test and the same
        /// single argument, but calls the _Back_Add procedures. If omodel has not been loaded
        /// first, neither branch matches and nothing is updated.
        /// </summary>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {
            try
            {
                //退料通知单审核单据更新
                if (this.omodel.HMainSourceBillType == "采购订单")
                {
                    oCn.RunProc("exec h_p_Cg_UpDatePOOrderRelation_Back_Add " + lngBillKey.ToString());
                }
                else if (this.omodel.HMainSourceBillType == "委外订单")
                {
                    // Outsourcing-order sources use the WW procedure family instead of the Cg one.
                    oCn.RunProc("exec h_p_WW_UpDateEntrustOrderRelation_Back_Add " + lngBillKey.ToString());
                }
                else
                {

                }
            }
            catch (Exception er)
            {
                // As in DeleteRelation, sReturn is left untouched and the exception is passed up.
                throw er;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回值</param>
        /// <returns>成功：true 失败：false</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Reads the header by HInterID, then every detail row with the same HInterID. It
            // returns false with a not-found message only when the header row is missing.
            // Otherwise it returns true, even when there are no detail rows.
            try
            {
                //主表
                DataSet dsMain = oCn.RunProcReturn("Select * from Cg_POInStockBillMain Where HInterID=" + lngBillKey.ToString(), "Cg_POInStockBillMain");
                // Only row 0 of the header result is used. When no row is found, the method
                // returns before omodel or DetailColl is touched, so the previously loaded bill
                // stays in memory.
                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // This is the field the two relation methods branch on, so loading it is what lets
                // them do any work.
                this.omodel.HMainSourceBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HMainSourceBillType"]);
                this.omodel.HYear = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HInterID"]);
                // HDate goes through isDate, while the check, make, update, close, delete and back
                // dates below are kept as trimmed text.
                this.omodel.HDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = dsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(dsMain.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = dsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = dsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = dsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = dsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = dsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = dsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = dsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = dsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = dsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = dsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = dsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(dsMain.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = dsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = dsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HAddress = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HAddress"]);
                this.omodel.HSupID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HSupID"]);
                this.omodel.HCurID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCurID"]);
                this.omodel.HWHID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HWHID"]);
                // The exchange rate is read through isSingle, unlike the detail quantities and
                // amounts, which go through isDoule.
                this.omodel.HExRate = ClsPub.isSingle(dsMain.Tables[0].Rows[0]["HExRate"]);
                this.omodel.HEmpID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HManagerID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HManagerID"]);
                this.omodel.HDeptID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HInnerBillNo"]);

                //明细表
                DataSet dsSub = oCn.RunProcReturn("Select * from Cg_POInStockBillSub Where HInterID=" + lngBillKey.ToString(), "Cg_POInStockBillSub");
                // Clearing first keeps repeated calls from piling up rows from earlier bills; a
                // bill with no detail rows ends with an empty list.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCg_POInStockBackBillSub om = new Model.ClsCg_POInStockBackBillSub();
                    om.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                    om.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                    om.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    om.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    om.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    om.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    om.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"]);
                    om.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    om.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCloseMan"]);
                    om.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i]["HCloseType"]);
                    om.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    om.HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    om.HMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterID"]);
                    om.HUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitID"]);
                    om.HQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQty"]);
                    om.HPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HPrice"]);
                    om.HMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HMoney"]);
                    om.HTaxPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HTaxPrice"]);
                    om.HTaxMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HTaxMoney"]);
                    om.HWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HWHID"]);
                    // Each row keeps both the generic source link and a separate purchase-order
                    // link. Both are copied as stored, with no check that they agree.
                    om.HPOOrderInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    om.HPOOrderEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    om.HPOOrderBillNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HPOOrderBillNo"]);

                    this.DetailColl.Add(om);
                }

                // On success the same ref string that carries error text holds a success message.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ep)
            {
                // The exception text goes into sReturn before the exception is rethrown, so a
                // caller that catches it also has the message. omodel and DetailColl may be partly
                // filled at that point.
                sReturn = ep.Message;
                throw ep;
            }
        }
    }
}
