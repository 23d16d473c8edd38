/*
 * Loads a shipping advice bill (装船通知单) from Xs_ShippingAdviceBillMain and Xs_ShippingAdviceBillSub
 * into omodel and DetailColl. ShowBill looks up the header by HInterID and returns false with a
 * not-found message when no row exists. Otherwise it copies the header, then clears DetailColl and
 * adds one detail object per matching sub-table row. Reads run on the base class connection oCn
 * with no transaction, and exceptions are rethrown after their message is stored in sReturn.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Model;
using DBUtility;
using Pub_Class;


namespace DAL
{
    public class ClsXs_ShippingAdviceBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded shipping advice, overwritten field by field on each ShowBill call
        /// that finds the row.
        /// </summary>
        public Model.ClsXs_ShippingAdviceBillMain omodel = new Model.ClsXs_ShippingAdviceBillMain();
        /// <summary>
        /// Detail rows of the loaded bill; ShowBill empties and refills this list on every call
        /// that gets past the header lookup.
        /// </summary>
        public List<Model.ClsXs_ShippingAdviceBillSub> DetailColl = new List<Model.ClsXs_ShippingAdviceBillSub>();

        public ClsXs_ShippingAdviceBill()
        {
            // The header and detail table names here are the same two tables ShowBill queries; the
            // further detail keys are left empty.
            MvarItemKeySub = "Xs_ShippingAdviceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_ShippingAdviceBillMain";

            MvarReportTitle = "装船通知单";

            // The bill type and sub-type share one code for this bill.
            BillType = "1481";//单据类型
            HBillSubType = "1481";
        }
        /// <summary>
        /// The finalizer only releases the detail list reference during garbage collection.
        /// </summary>
        ~ClsXs_ShippingAdviceBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回执行信息</param>
        /// <returns>失败/成功</returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                // Header lookup by internal ID; only row zero of the first returned table is used.
                DataSet DS = oCn.RunProcReturn("Select * from Xs_ShippingAdviceBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_ShippingAdviceBillMain");
                // A missing header returns false early, leaving omodel and DetailColl exactly as
                // an earlier load left them.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Typed columns use the ClsPub converters. The audit names and dates, HBillNo and
                // HRemark are read with ToString().Trim(), which gives an empty string for a
                // database NULL.
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Shipping-document fields. HDate2 is converted as a date, while HDateOfIssue is
                // read as text through isStrNull.
                omodel.HTO = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HTO"]);
                omodel.HCommercialInvoiceNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HCommercialInvoiceNo"]);
                omodel.HDate2 = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate2"]);
                omodel.HLCNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HLCNo"]);
                omodel.HDateOfIssue = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDateOfIssue"]);
                omodel.HContainerNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HContainerNo"]);
                omodel.HMarineNoteNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HMarineNoteNo"]);
                omodel.HSPECofGoods = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HSPECofGoods"]);
                omodel.HDeliveryOfTerms = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDeliveryOfTerms"]);

                // Weight, unit price and total amount go through isStrNull like the text fields
                // rather than a numeric converter, so omodel holds them as strings.
                // HDateOfShipMent is the only date in this group.
                omodel.HTotalWeight = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HTotalWeight"]);
                omodel.HUnitPrice = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HUnitPrice"]);
                omodel.HTotalAmount = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HTotalAmount"]);
                omodel.HPortOfLoad = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HPortOfLoad"]);
                omodel.HDateOfShipMent = ClsPub.isDate(DS.Tables[0].Rows[0]["HDateOfShipMent"]);
                omodel.HPortOfDischarge = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HPortOfDischarge"]);
                omodel.HVesselName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HVesselName"]);
                omodel.HBillOfLading = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillOfLading"]);
                omodel.HSealNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HSealNo"]);
                

                // Detail rows share the header's HInterID. With no ORDER BY, their order in
                // DetailColl is whatever order the database returns.
                DataSet ds = oCn.RunProcReturn("Select * from Xs_ShippingAdviceBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_ShippingAdviceBillSub");
                // Clearing before the loop keeps an earlier bill's rows out of the list. If a row
                // read throws midway, only the rows added so far remain.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_ShippingAdviceBillSub oModelDetail = new Model.ClsXs_ShippingAdviceBillSub();
                    // Each detail object gets source-link, relation quantity and money, close and
                    // remark fields only; no goods or weight columns are read for this bill.
                    oModelDetail.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    oModelDetail.HBillNo_bak = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillNo_bak"]);
                    oModelDetail.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    oModelDetail.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelDetail.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelDetail.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModelDetail.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModelDetail.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    oModelDetail.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelDetail.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    oModelDetail.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    oModelDetail.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelDetail.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    this.DetailColl.Add(oModelDetail);
                }


                sReturn = "显示单据成功！";

                return true;

            }
            catch (System.Exception error)
            {
                // The message is stored and the exception rethrown. omodel and DetailColl may be
                // left partly updated at that point.
                sReturn = error.Message;
                throw error;

            }

        }

    }
}
