/*
 * Loads one sales order bill from the database into an in-memory header object and a list of
 * detail lines, and offers two direct database updates: a price change through a stored procedure
 * and a print-count increment. ShowBill fills omodel and DetailColl, which callers then read; both
 * fields persist between calls, so a later ShowBill overwrites the header values and refills the
 * list. ChangePrice and BackPrintQty work only from the ids passed in and do not read or change
 * those in-memory fields. All database access goes through the inherited oCn object, and the table
 * names and type codes are set on inherited members in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Sales order bill built on ClsXt_BaseBill: it overrides ShowBill and adds ChangePrice and
    /// BackPrintQty.
    /// </summary>
    public class ClsXs_SeOrderBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill; it keeps its earlier values when ShowBill
        /// finds no header row, and is only partly overwritten if a column read throws partway
        /// through.
        /// </summary>
        public ClsXs_SeOrderBillMain omodel = new ClsXs_SeOrderBillMain();

        /// <summary>
        /// Detail lines of the last loaded bill, one entry per row of Xs_SeOrderBillSub in the
        /// order the query returned them.
        /// </summary>
        public List<ClsXs_SeOrderBillSub> DetailColl = new List<ClsXs_SeOrderBillSub>();

        /// <summary>
        /// Sets the main and detail table names, empty values for the three further detail keys,
        /// the report title, and the bill type and subtype codes on inherited members.
        /// </summary>
        public ClsXs_SeOrderBill()
        {
            MvarItemKeySub = "Xs_SeOrderBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_SeOrderBillMain";
            MvarReportTitle = "销售订单";
            BillType = "1401";
            HBillSubType = "1401";
        }
        /// <summary>
        /// Drops the reference to the detail list when the object is finalized; nothing else is
        /// released here.
        /// </summary>
        ~ClsXs_SeOrderBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so its text holds only digits and an optional minus sign; key
                // 1025 gives the condition HInterID=1025.
                DataSet ds = oCn.RunProcReturn("Select * from Xs_SeOrderBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_SeOrderBillMain");
                // No header row means no bill: the method returns false with a message and leaves
                // omodel and DetailColl exactly as an earlier load left them.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first row is read. Each column goes through a ClsPub helper matched to
                // the model field's type, while plain text columns use ToString and Trim, so
                // surrounding spaces are dropped.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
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
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HChangeDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HChangeDate"]);
                omodel.HChangeMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HChangeMan"]);
                omodel.HAddress = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddress"]);
                omodel.HSSID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HSellSID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSellSID"]);
                omodel.HCusID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HCurID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(ds.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HSSDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HSSDate"]);

                // Detail rows are fetched with the same key, so every line loaded belongs to the
                // header just read.
                DataSet dsDetail = oCn.RunProcReturn("Select * from Xs_SeOrderBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_SeOrderBillSub");
                // Clearing first keeps lines from an earlier ShowBill call out of this bill's
                // list; a bill with no detail rows ends with an empty list and still returns true.
                DetailColl.Clear();
                for (int i = 0; i < dsDetail.Tables[0].Rows.Count; i++)
                {
                    // A new object per row, so each list entry is separate from the others.
                    ClsXs_SeOrderBillSub omodelSub = new ClsXs_SeOrderBillSub();
                    omodelSub.HInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = dsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = dsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(dsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(dsDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(dsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = dsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HMaterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HUnitID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HMoney"]);
                    omodelSub.HTaxRate = ClsPub.isSingle(dsDetail.Tables[0].Rows[i]["HTaxRate"]);
                    omodelSub.HTaxMoney = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HTaxMoney"]);
                    omodelSub.HlineTotal = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HlineTotal"]);
                    omodelSub.HlineTotalBB = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HlineTotalBB"]);
                    omodelSub.HDate = ClsPub.isDate(dsDetail.Tables[0].Rows[i]["HDate"]);
                    omodelSub.HTaxPrice = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HTaxPrice"]);
                    omodelSub.HDiscountRate = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HDiscountRate"]);
                    omodelSub.HRelTaxPrice = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HRelTaxPrice"]);
                    omodelSub.HOutStockQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HOutStockQty"]);
                    omodelSub.HInvoiceQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HInvoiceQty"]);
                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // The message is written to sReturn before rethrowing, so a caller that catches
                // the exception still finds the text in its ref variable.
                sReturn = exp.Message;
                throw exp;
            }
        }

        /// <summary>
        /// Sends a new price for one detail line, named by the header id and the line id, to
        /// h_p_Xs_SeOrderBill_ChangePrice together with the current user's name; it returns true
        /// once the call completes, and any error is rethrown instead of returning false.
        /// </summary>
        public bool ChangePrice(long HMainID, long HSubID, double HNewPrice)
        {
            try
            {
                string sUserName = ClsPub.CurUserName;
                // The user name is sent as a quoted SQL string: null becomes an empty string and
                // each single quote is doubled, so O'Neil is sent as 'O''Neil'. Ids 12 and 3,
                // price 8 and user admin give exec h_p_Xs_SeOrderBill_ChangePrice 12,3,8,'admin'.
                oCn.RunProc("exec h_p_Xs_SeOrderBill_ChangePrice " + HMainID.ToString() + "," + HSubID.ToString() + "," + HNewPrice.ToString() + ",'" + (sUserName ?? "").Replace("'", "''") + "'");
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 打印时更新打印次数
        /// </summary>
        /// <param name="sInterID"></param>
        public void BackPrintQty(long sInterID)
        {
            // Adds one to the stored print count of the header row with this id; if no row has
            // that id nothing changes, and any database error reaches the caller because nothing
            // is caught here.
            oCn.RunProc("update Xs_SeOrderBillMain set HPrintQty=HPrintQty + 1 Where HInterID= " + sInterID.ToString());
        }
    }


}
