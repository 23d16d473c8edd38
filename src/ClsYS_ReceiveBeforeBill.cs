/*
 * Loads one prepayment bill (bill type 2004) from the shared YS_ReceiveBillMain and
 * YS_ReceiveBillSub tables into in-memory models. The constructor only sets inherited keys for
 * tables, views, title and bill type. ShowBill fills omodel from the header row with the given
 * HInterID, then clears and refills DetailColl from the matching detail rows sorted by HEntryID.
 * The two public fields are reused across calls and change only when a header row is found. A
 * missing bill yields false with a message, and other errors are passed on after their message is
 * copied into sReturn.
 */
using DBUtility;
using System;
using System.Data;


namespace DAL
{


    /// <summary>
    /// Mirrors ClsYS_ReceiveBackBill field for field. Only the view names, report title and type
    /// codes set in the constructor differ.
    /// </summary>
    public class ClsYS_ReceiveBeforeBill : ClsXt_BaseBill
    {   //===定义Main对象====================================
        /// <summary>
        /// The header model is allocated once per object and overwritten by each ShowBill call that
        /// finds its row. DetailColl below is the detail line list, which the same call clears and
        /// refills.
        /// </summary>
        public Model.ClsYS_ReceiveBeforeBillMain omodel = new Model.ClsYS_ReceiveBeforeBillMain();
        //===定义sub对象====================================
        public System.Collections.Generic.List<Model.ClsYS_ReceiveBeforeBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsYS_ReceiveBeforeBillSub>();

        /// <summary>
        /// Does no database work. Data appears in omodel and DetailColl only after a successful
        /// ShowBill call.
        /// </summary>
        public ClsYS_ReceiveBeforeBill()
        {
            // The ForWeb keys name this bill's own header and detail views, unlike the table keys,
            // which are shared with the refund bill.
            this.MvarItemKeyForWeb = "h_v_YS_ReceiveBeforeBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_YS_ReceiveBeforeBillSub_ForWeb";
            // Matches the detail table that ShowBill reads in its second query.
            this.MvarItemKeySub = "YS_ReceiveBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            // Matches the header table that ShowBill reads in its first query.
            this.MvarItemKey = "YS_ReceiveBillMain";
            this.MvarReportTitle = "预收款单";
            // Code 2004 is set for both the type and the subtype. The refund bill class sets 2005
            // on the same tables.
            this.BillType = "2004";
            this.HBillSubType = "2004"; //预收账款单
        }
        /// <summary>
        /// Finalizer that sets the detail list reference to null when the object is finalized.
        /// </summary>
        ~ClsYS_ReceiveBeforeBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 调入单据信息HInterID
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // A caught exception has its message stored in sReturn and is rethrown. The false
            // return is therefore reserved for the case where the bill is not found.
            try
            {
                // The header query is built from the numeric key. For example, key 52 gives
                // "Select * from YS_ReceiveBillMain Where HInterID=52".
                DataSet ds = this.oCn.RunProcReturn("Select * from YS_ReceiveBillMain Where HInterID=" + lngBillKey.ToString(), "YS_ReceiveBillMain");
                // If no row matches, the method returns early, and omodel and DetailColl keep the
                // data of any bill loaded earlier.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //===开始读取单据合主信息
                omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                // Only the first returned row is used. A column missing from the result makes the
                // DataRow indexer throw, and that exception is rethrown from the catch block.
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // ToString().Trim() turns DBNull into an empty string and strips spaces. The audit
                // dates below stay text, while HDate goes through isDate.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // From here the fields hold customer, currency and exchange rate, total amounts,
                // bank details and check amounts for the receipt header.
                omodel.HAccDate = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAccDate"]);
                omodel.HCusID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HAccCusID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HAccCusID"]);
                omodel.HSSID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HCurID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = Pub_Class.ClsPub.isSingle(ds.Tables[0].Rows[0]["HExRate"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSumMoney = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HBankID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HBankID"]);
                omodel.HBankNo = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBankNo"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HCheckMoney = Pub_Class.ClsPub.isSingle(ds.Tables[0].Rows[0]["HCheckMoney"]);
                omodel.HCheckMoneyFor = Pub_Class.ClsPub.isSingle(ds.Tables[0].Rows[0]["HCheckMoneyFor"]);
                omodel.HRemainMoney = Pub_Class.ClsPub.isSingle(ds.Tables[0].Rows[0]["HRemainMoney"]);
                omodel.HCheckStatus = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckStatus"]);
                omodel.HSSNum = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSSNum"]);
                omodel.HDiscountRate = Pub_Class.ClsPub.isSingle(ds.Tables[0].Rows[0]["HDiscountRate"]);
                omodel.HRelSumMoney = Pub_Class.ClsPub.isSingle(ds.Tables[0].Rows[0]["HRelSumMoney"]);
                omodel.HSumMoneyBB = Pub_Class.ClsPub.isSingle(ds.Tables[0].Rows[0]["HSumMoneyBB"]);
                omodel.HRelSumMoneyBB = Pub_Class.ClsPub.isSingle(ds.Tables[0].Rows[0]["HRelSumMoneyBB"]);

                //===开始读取单据的明细
                DataSet dsSub = this.oCn.RunProcReturn("Select * from YS_ReceiveBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "YS_ReceiveBillSub");
                // The list is cleared only once the header is known to exist. A bill without
                // detail rows then leaves DetailColl empty rather than stale.
                DetailColl.Clear();
                // The query orders rows by HEntryID, so list position follows entry order. For
                // example, entries 3, 4 and 9 become indexes 0, 1 and 2.
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    // Each row gets its own new model object, so later edits to one list item do
                    // not affect another.
                    Model.ClsYS_ReceiveBeforeBillSub item = new Model.ClsYS_ReceiveBeforeBillSub();
                    // Because the query filters on HInterID, each line's HInterID equals the
                    // header's HInterID.
                    item.HInterID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                    item.HEntryID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                    item.HSourceInterID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    item.HSourceEntryID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    item.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    item.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    item.HRelationQty = Pub_Class.ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"]);
                    item.HRelationMoney = Pub_Class.ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    item.HCloseMan = Pub_Class.ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCloseMan"]);
                    item.HCloseType = Pub_Class.ClsPub.isBool(dsSub.Tables[0].Rows[i]["HCloseType"]);
                    item.HEntryCloseDate = Pub_Class.ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    item.HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // The remaining columns carry material and unit, quantity, price and money,
                    // order and contract links, and the receipt and check amounts of the line.
                    item.HMaterID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterID"]);
                    item.HUnitID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitID"]);
                    item.HQty = Pub_Class.ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQty"]);
                    item.HPrice = Pub_Class.ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HPrice"]);
                    item.HMoney = Pub_Class.ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HMoney"]);
                    item.HPOOrderInterID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    item.HPOOrderEntryID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    item.HPOOrderBillNo = Pub_Class.ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    item.HSeOrderInterID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    item.HSeOrderEntryID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    item.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    item.HPOContractInterID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOContractInterID"]);
                    item.HPOContractEntryID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOContractEntryID"]);
                    item.HPOContractBillNo = Pub_Class.ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HPOContractBillNo"]);
                    item.HSeContractInterID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSeContractInterID"]);
                    item.HSeContractEntryID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSeContractEntryID"]);
                    item.HSeContractBillNo = Pub_Class.ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSeContractBillNo"]);
                    item.HReceiveBillNo = Pub_Class.ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HReceiveBillNo"]);
                    item.HReceiveBillInterID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HReceiveBillInterID"]);
                    item.HReceiveBillEntryID = Pub_Class.ClsPub.isLong(dsSub.Tables[0].Rows[i]["HReceiveBillEntryID"]);
                    item.HSourceDate = Pub_Class.ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSourceDate"]);
                    item.HSourceMoney = Pub_Class.ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HSourceMoney"]);
                    item.HSourceMoneyBB = Pub_Class.ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HSourceMoneyBB"]);
                    item.HReadyCheckMoney = Pub_Class.ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HReadyCheckMoney"]);
                    item.HUnCheckMoney = Pub_Class.ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HUnCheckMoney"]);
                    item.HCheckMoney = Pub_Class.ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HCheckMoney"]);
                    item.HCheckMoneyBB = Pub_Class.ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HCheckMoneyBB"]);
                    item.HInovceExRate = Pub_Class.ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HInovceExRate"]);
                    item.HSourceRemark = Pub_Class.ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSourceRemark"]);

                    // If a conversion throws before the loop ends, DetailColl keeps only the items
                    // added up to that point.
                    this.DetailColl.Add(item);
                }
                // The success message is written only after the header and all detail rows are
                // copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Since sReturn is passed by ref, the caller's variable gets the exception message
                // even though the exception itself is rethrown.
                sReturn = ex.Message;
                throw (ex);
            }
        }


    }
}
