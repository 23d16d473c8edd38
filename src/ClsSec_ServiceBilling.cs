/*
 * Loads one service billing bill (type 3006) for display. The constructor sets the main table, the
 * single detail table and the bill type codes on the base bill class. ShowBill first reads the
 * header row by HInterID into omodel. It then reads every detail row for that HInterID, in
 * HEntryID order, into DetailColl. If no header row exists, ShowBill returns false with a message.
 * Any exception puts its message in sReturn and is then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using DBUtility;
using System.Data;
using Pub_Class;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// 服务开票单
    /// </summary>
    public class ClsSec_ServiceBilling : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Reused across ShowBill calls: the fields are overwritten in place rather than replaced,
        /// so any property not assigned in ShowBill keeps its earlier value.
        /// </summary>
        public ClsSec_ServiceBillingMain omodel = new Model.ClsSec_ServiceBillingMain();
        /// <summary>
        /// Rebuilt from the detail table on each ShowBill call that finds a header row.
        /// </summary>
        public List<ClsSec_ServiceBillingSub> DetailColl = new List<Model.ClsSec_ServiceBillingSub>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSec_ServiceBilling()
            : base()
        {
            MvarItemKeySub = "Sec_ServiceBillingSub";
            // The extra detail keys are empty because this bill uses only Sec_ServiceBillingSub.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sec_ServiceBillingMain";
            MvarReportTitle = "服务开票";
            // The bill type and subtype share the same code, 3006.
            BillType = "3006";
            HBillSubType = "3006";
        }

        ~ClsSec_ServiceBilling()
        {
            // Only the detail list is released here.
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so it is added to the query as plain digits.
                DataSet dsMain = oCn.RunProcReturn("Select * from Sec_ServiceBillingMain Where HInterID=" +
                    lngBillKey.ToString(), "Sec_ServiceBillingMain");

                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    // Returns before omodel or DetailColl is touched, so both still hold the
                    // previously shown bill.
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsMain.Tables[0].Rows[0]["HBillStatus"]);

                omodel.HCheckItemNowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Audit dates are kept as trimmed strings. A DBNull column becomes "" because
                // DBNull.ToString returns an empty string.
                omodel.HBackDate = dsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HCusID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCusID"]);
                omodel.HWorkCompID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HWorkCompID"]);
                omodel.HEmpID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HSSID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HSSID"]);
                // Totals, rebate and HRelMoney are copied as stored; nothing here recalculates
                // them from the detail rows.
                omodel.HSumMoney = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HSumMoneyBig = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HSumMoneyBig"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRebate = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HRebate"]);
                omodel.HRelMoney = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HRelMoney"]);
                omodel.HName = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HName"]);
                omodel.HArea = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HArea"]);
                omodel.HInvoiceNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HInvoiceNo"]);
                // HBilling and HInvoiceNo are copied from the header row as stored.
                omodel.HBilling = ClsPub.isBool(dsMain.Tables[0].Rows[0]["HBilling"]);
    

                // Ordering by HEntryID makes the position of each item in DetailColl follow the
                // entry sequence.
                DataSet dsSub = oCn.RunProcReturn("Select * from Sec_ServiceBillingSub Where HInterID=" +
                    lngBillKey.ToString() + " order by HEntryID ", "Sec_ServiceBillingSub");

                // Clearing first stops detail rows from a previously shown bill from piling up. A
                // bill with no detail rows still succeeds, with an empty list.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    ClsSec_ServiceBillingSub oDetail = new ClsSec_ServiceBillingSub();

                    oDetail.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                    // The source fields link each detail row back to the row of the upstream bill
                    // it came from.
                    oDetail.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    oDetail.HMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitID"]);
                    oDetail.HQtyMust = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQtyMust"]);
                    oDetail.HQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQty"]);
                    // Price, quantity and money are each read separately; HMoney is not derived
                    // from HQty × HPrice here.
                    oDetail.HPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HPrice"]);
                    oDetail.HMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HMoney"]);
                    oDetail.HBarCode = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HBarCode"]);
                    oDetail.HRelMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelMoney"]);
                    oDetail.HBatchNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HBatchNo"]);

                    DetailColl.Add(oDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the caller's variable already holds the message
                // when the rethrown exception reaches it.
                sReturn = ex.Message;
                throw (ex);
            }
        }
    }
}
