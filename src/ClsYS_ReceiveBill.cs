/*
 * Loads one bill of type 2003 by its internal key from the YS_ReceiveBillMain header table and the
 * YS_ReceiveBillSub detail table into memory. The constructor sets the table names, web view
 * names, report title and type codes held in the base bill class fields. ShowBill runs two queries
 * through the inherited oCn connection, converts each column with a ClsPub helper, and leaves the
 * result in omodel and DetailColl for the caller to read. Both fields live as long as the
 * instance, so a later ShowBill overwrites the header values and rebuilds the detail list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class ClsYS_ReceiveBill : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header model that ShowBill fills; it is created once per instance and keeps the values
        /// of the last successful load until the next load overwrites them.
        /// </summary>
        public Model.ClsYS_ReceiveBillMain omodel = new Model.ClsYS_ReceiveBillMain();
        /// <summary>
        /// Detail lines in HEntryID order after ShowBill; the list is cleared and rebuilt on each
        /// call that finds the header, and left as it was when the header is not found.
        /// </summary>
        public List<Model.ClsYS_ReceiveBillSub> DetailColl = new List<Model.ClsYS_ReceiveBillSub>();

        public ClsYS_ReceiveBill()
        {
            // Names of the web views for header and detail, stored in base class fields; nothing
            // in this file reads them.
            MvarItemKeyForWeb = "h_v_YS_ReceiveBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_YS_ReceiveBillSub_ForWeb";

            // Only one detail table is tied to this bill: the three extra sub-table slots are set
            // to empty strings.
            MvarItemKeySub = "YS_ReceiveBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Header table name; ShowBill uses the same literal name in its own query.
            MvarItemKey = "YS_ReceiveBillMain";
            MvarReportTitle = "收款单";

            // BillType and HBillSubType both carry the code 2003; ShowBill reads the header's own
            // HBillType and HBillSubType columns into the model separately.
            BillType = "2003";

            HBillSubType = "2003";
        }

        /// <summary>
        /// The finalizer only drops the list reference and releases no database resources.
        /// </summary>
        ~ClsYS_ReceiveBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Returns true with a success message once header and details are loaded, and false
            // with a not-found message when no header row matches the key. Any error from the
            // queries or converters is copied into sReturn and then rethrown, so failures reach
            // the caller as exceptions rather than as false.
            try
            {
                // Only the first table of the returned set is read, and below only its first row,
                // so if several header rows matched the key, all rows after the first would be
                // ignored.
                DataSet rsMain = oCn.RunProcReturn("Select * from YS_ReceiveBillMain Where HInterID=" + lngBillKey.ToString(), "YS_ReceiveBillMain");

                // Returning here leaves omodel and DetailColl holding whatever an earlier call
                // loaded.
                if (rsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                #region  基本信息

                // Each column goes through the ClsPub converter that matches the type of the model
                // property it sets.
                omodel.HYear = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(rsMain.Tables[0].Rows[0]["HDate"]);
                // Text columns read with ToString().Trim() give an empty string for a DBNull
                // value, because DBNull.ToString() returns an empty string.
                omodel.HBillNo = rsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(rsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = rsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, update, close and delete dates are kept as trimmed text rather
                // than converted to dates, so an empty column stays an empty string.
                omodel.HBackDate = rsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = rsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = rsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = rsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = rsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = rsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = rsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = rsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = rsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = rsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // The close flag goes through isBool, and the bill status above goes through isInt
                // rather than isLong.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(rsMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = rsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = rsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                #endregion

                #region  专用信息

                // HAccDate is read as text through isStrNull here, while the other receivable bill
                // reads its HAccDate column through isDate.
                omodel.HAccDate = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HAccDate"]);
                omodel.HCusID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCusID"]);
                omodel.HAccCusID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HAccCusID"]);
                omodel.HSSID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HSSID"]);
                omodel.HCurID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCurID"]);
                // The rates go through isSingle (single precision) and the money fields through
                // isDoule. Each conversion must match the type of the model property it sets.
                omodel.HExRate = Pub_Class.ClsPub.isSingle(rsMain.Tables[0].Rows[0]["HExRate"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSumMoney = Pub_Class.ClsPub.isDoule(rsMain.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HBankID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HBankID"]);
                omodel.HBankNo = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HBankNo"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HCheckMoney = Pub_Class.ClsPub.isDoule(rsMain.Tables[0].Rows[0]["HCheckMoney"]);
                omodel.HCheckMoneyFor = Pub_Class.ClsPub.isDoule(rsMain.Tables[0].Rows[0]["HCheckMoneyFor"]);
                omodel.HRemainMoney = Pub_Class.ClsPub.isDoule(rsMain.Tables[0].Rows[0]["HRemainMoney"]);
                omodel.HCheckStatus = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCheckStatus"]);
                omodel.HSSNum = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HSSNum"]);
                omodel.HDiscountRate = Pub_Class.ClsPub.isSingle(rsMain.Tables[0].Rows[0]["HDiscountRate"]);
                omodel.HRelSumMoney = Pub_Class.ClsPub.isDoule(rsMain.Tables[0].Rows[0]["HRelSumMoney"]);
                omodel.HSumMoneyBB = Pub_Class.ClsPub.isDoule(rsMain.Tables[0].Rows[0]["HSumMoneyBB"]);
                omodel.HRelSumMoneyBB = Pub_Class.ClsPub.isDoule(rsMain.Tables[0].Rows[0]["HRelSumMoneyBB"]);

                #endregion

                #region   明细信息

                // Sorting by HEntryID makes the DetailColl index order follow the entry order. A
                // bill with no detail rows still succeeds and simply ends with an empty list.
                DataSet rsDetail = oCn.RunProcReturn("Select * from YS_ReceiveBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "YS_ReceiveBillSub");

                // Clearing before the loop keeps lines from an earlier ShowBill out of this bill's
                // list.
                DetailColl.Clear();
                for (int i = 0; i < rsDetail.Tables[0].Rows.Count; i++)
                {
                    // A new model is created for each row, so no two list elements share an
                    // instance.
                    Model.ClsYS_ReceiveBillSub omodelSub = new Model.ClsYS_ReceiveBillSub();

                    // The line's own HInterID and HEntryID come first, followed by the source bill
                    // link and the close fields, which the other receivable bill reads in the same
                    // order.
                    omodelSub.HInterID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = rsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = rsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = Pub_Class.ClsPub.isStrNull(rsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = Pub_Class.ClsPub.isBool(rsDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = Pub_Class.ClsPub.isDate(rsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = rsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HMaterID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HUnitID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQty = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HMoney"]);
                    // Purchase order, sales order and both contract links each arrive as an
                    // internal ID, an entry ID and a bill number. Only the number goes through
                    // isStrNull.
                    omodelSub.HPOOrderInterID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodelSub.HPOOrderEntryID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodelSub.HPOOrderBillNo = Pub_Class.ClsPub.isStrNull(rsDetail.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodelSub.HSeOrderInterID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelSub.HSeOrderEntryID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelSub.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(rsDetail.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodelSub.HPOContractInterID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HPOContractInterID"]);
                    omodelSub.HPOContractEntryID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HPOContractEntryID"]);
                    omodelSub.HPOContractBillNo = Pub_Class.ClsPub.isStrNull(rsDetail.Tables[0].Rows[i]["HPOContractBillNo"]);
                    omodelSub.HSeContractInterID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HSeContractInterID"]);
                    omodelSub.HSeContractEntryID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HSeContractEntryID"]);
                    omodelSub.HSeContractBillNo = Pub_Class.ClsPub.isStrNull(rsDetail.Tables[0].Rows[i]["HSeContractBillNo"]);
                    // Reference to a receipt bill entry given as number, internal ID and entry ID;
                    // it is loaded as stored, with no check against that bill.
                    omodelSub.HReceiveBillNo = Pub_Class.ClsPub.isStrNull(rsDetail.Tables[0].Rows[i]["HReceiveBillNo"]);
                    omodelSub.HReceiveBillInterID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HReceiveBillInterID"]);
                    omodelSub.HReceiveBillEntryID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HReceiveBillEntryID"]);
                    // HSourceDate stays text through isStrNull, unlike HEntryCloseDate above,
                    // which goes through isDate.
                    omodelSub.HSourceDate = Pub_Class.ClsPub.isStrNull(rsDetail.Tables[0].Rows[i]["HSourceDate"]);
                    // Source, checked and unchecked amounts are read through isDoule, like the header
                    // amounts; the invoice rate through isSingle.
                    omodelSub.HSourceMoney = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HSourceMoney"]);
                    omodelSub.HSourceMoneyBB = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HSourceMoneyBB"]);
                    omodelSub.HReadyCheckMoney = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HReadyCheckMoney"]);
                    omodelSub.HUnCheckMoney = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HUnCheckMoney"]);
                    omodelSub.HCheckMoney = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HCheckMoney"]);
                    omodelSub.HCheckMoneyBB = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HCheckMoneyBB"]);
                    omodelSub.HInovceExRate = Pub_Class.ClsPub.isSingle(rsDetail.Tables[0].Rows[i]["HInovceExRate"]);
                    omodelSub.HSourceRemark = Pub_Class.ClsPub.isStrNull(rsDetail.Tables[0].Rows[i]["HSourceRemark"]);

                    // Adding at the end keeps the list in the query's HEntryID order.
                    DetailColl.Add(omodelSub);

                }

                #endregion

                // The success message is set only after both header and all detail lines have been
                // mapped.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception vError)
            {
                // The message goes into sReturn before the rethrow, so a caller that catches the
                // exception can still read it from sReturn.
                sReturn = vError.Message;
                throw vError;
            }
        }
    }


}
