/*
 * Loads a receiving notice (收料通知单) from the Cg_POInStockBillMain and Cg_POInStockBillSub tables
 * into a header model and a detail list, and runs source-order write-back procedures for it. It
 * inherits oCn and its table-key fields from DBUtility.ClsXt_BaseBill, and it shares both tables
 * with the return-material notice class. The constructor tags the bill as type and subtype 1103.
 * ShowBill fills omodel and DetailColl, and its detail rows also carry pass, bad and check
 * quantities. DeleteRelation and AddNewRelation branch on omodel.HMainSourceBillType, so the
 * header must be loaded or set before they run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsCg_POInStockBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 主表
        /// </summary>
        public Model.ClsCg_POInStockBillMain omodel = new Model.ClsCg_POInStockBillMain();

        /// <summary>
        /// 明细表
        /// </summary>
        public List<Model.ClsCg_POInStockBillSub> DetailColl = new List<Model.ClsCg_POInStockBillSub>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsCg_POInStockBill()
        {
            // These table keys match the return-material notice's; the bill kind is told apart
            // only by the BillType and HBillSubType values set below.
            MvarItemKeySub = "Cg_POInStockBillSub";
            // Only one detail table is involved, so the other detail keys stay empty.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Cg_POInStockBillMain";
            MvarReportTitle = "收料通知单";
            // Type and subtype share one value, which differs from the return-material notice's
            // value for the same tables.
            BillType = "1103";
            HBillSubType = "1103";
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsCg_POInStockBill()
        {
            // The finalizer drops the detail list reference and leaves the header model alone.
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回值</param>
        /// <returns>成功：true 失败：false</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Reads the header by HInterID, then every detail row with that HInterID. It returns
            // false with a not-found message only when no header row exists. Otherwise it returns
            // true, even with zero detail rows.
            try
            {
                //主表
                DataSet dsMain = oCn.RunProcReturn("Select * from Cg_POInStockBillMain Where HInterID=" + lngBillKey.ToString(), "Cg_POInStockBillMain");
                // A missing header returns here before any field is written, so omodel and
                // DetailColl still describe the last bill loaded.
                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // DeleteRelation and AddNewRelation choose their procedure from this value, so it
                // has to be loaded before either call.
                this.omodel.HMainSourceBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HMainSourceBillType"]);
                this.omodel.HYear = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HInterID"]);
                // Only HDate is converted with isDate. The other date fields below stay as trimmed
                // text.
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
                // The exchange rate goes through isSingle, while all detail quantities and amounts
                // go through isDoule.
                this.omodel.HExRate = ClsPub.isSingle(dsMain.Tables[0].Rows[0]["HExRate"]);
                this.omodel.HEmpID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HManagerID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HManagerID"]);
                this.omodel.HDeptID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HInnerBillNo"]);

                //明细表
                DataSet dsSub = oCn.RunProcReturn("Select * from Cg_POInStockBillSub Where HInterID=" + lngBillKey.ToString(), "Cg_POInStockBillSub");
                // Clearing before the loop means each call reflects only the requested bill, and
                // an empty detail result leaves an empty list.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCg_POInStockBillSub om = new Model.ClsCg_POInStockBillSub();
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
                    // Pass, bad and check quantities are read only by this class; the
                    // return-material notice's detail model does not load them.
                    om.HPassQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HPassQty"]); 
                    om.HBadQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HBadQty"]);
                    om.HCheckQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HCheckQty"]);
                    om.HPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HPrice"]);
                    om.HMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HMoney"]);
                    om.HTaxPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HTaxPrice"]);
                    om.HTaxMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HTaxMoney"]);
                    om.HWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HWHID"]);
                    // The purchase-order link is copied alongside the generic source link, with no
                    // check that the two match.
                    om.HPOOrderInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    om.HPOOrderEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    om.HPOOrderBillNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HPOOrderBillNo"]);

                    this.DetailColl.Add(om);
                }

                // The ref string holds a success message here, and the not-found or exception text
                // on the other paths.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ep)
            {
                // The error text goes into sReturn before the rethrow, so the caller has it either
                // way. Fields read before the failure stay in omodel and DetailColl.
                sReturn = ep.Message;
                throw ep;
            }
        }

        //实现源单更新的函数
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            // Picks the delete-side procedure from the header's source bill type: purchase order
            // (采购订单) or outsourcing order (委外订单). Any other value, including an unloaded header,
            // runs nothing. These procedures are not the _Back_ ones the return-material notice
            // calls.
            try
            {
                //收料通知单删除单据更新
                if (this.omodel.HMainSourceBillType == "采购订单")
                {
                    // The bill key is passed as the only argument. sReturn is not written here.
                    oCn.RunProc("exec h_p_Cg_UpDatePOOrderRelation_Del " + lngBillKey.ToString());
                }
                else if (this.omodel.HMainSourceBillType == "委外订单")
                {
                    oCn.RunProc("exec h_p_WW_UpDateEntrustOrderRelation_Del " + lngBillKey.ToString());
                }
                else
                {

                }
                
            }
            catch (Exception er)
            {
                // A failure propagates as an exception, and sReturn is left as the caller passed
                // it.
                throw er;
            }
        }

        /// <summary>
        /// Add-side counterpart of DeleteRelation, with the same branch on the source type and the
        /// same argument, calling the _Add procedures. Without a loaded header, no branch matches
        /// and nothing changes.
        /// </summary>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {
            try
            {
                //收料通知单审核单据更新
                if (this.omodel.HMainSourceBillType == "采购订单")
                {
                    oCn.RunProc("exec h_p_Cg_UpDatePOOrderRelation_Add " + lngBillKey.ToString());
                }
                else if (this.omodel.HMainSourceBillType == "委外订单")
                {
                    // Outsourcing-order sources use the WW procedure family rather than the Cg
                    // one.
                    oCn.RunProc("exec h_p_WW_UpDateEntrustOrderRelation_Add " + lngBillKey.ToString());
                }
                else
                {

                }
            }
            catch (Exception er)
            {
                // As with the delete side, the exception reaches the caller and sReturn stays
                // unchanged.
                throw er;
            }
        }
    }
}
