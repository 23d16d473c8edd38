/*
 * Loads an accounts-payable refund bill into memory: the header row from YF_PayMentBillMain goes
 * into omodel and the line rows from YF_PayMentBillSub go into DetailColl, both matched on
 * HInterID. The constructor sets the inherited table and web view names, report title and bill
 * type codes. ShowBill reads the header first. If no header is found, it reports that through
 * sReturn and returns false. Otherwise it copies the header fields, then clears and refills
 * DetailColl from the line rows in HEntryID order. The queries filter on HInterID only, not on the
 * bill type set in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    public class ClsYF_PayMentBackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// This instance is reused across calls rather than recreated, so ShowBill overwrites each
        /// field it reads, and any other property keeps its earlier value.
        /// </summary>
        public ClsYF_PayMentBackBillMain omodel = new ClsYF_PayMentBackBillMain();
        /// <summary>
        /// Holds the lines of the last bill ShowBill loaded, in HEntryID order.
        /// </summary>
        public List<ClsYF_PayMentBackBillSub> DetailColl = new List<ClsYF_PayMentBackBillSub>();

        public ClsYF_PayMentBackBill()
        {
            // The web names are separate views, while MvarItemKey and MvarItemKeySub name the
            // tables that ShowBill queries.
            MvarItemKeyForWeb = "h_v_YF_PayMentBackBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_YF_PayMentBackBillSub_ForWeb";
            MvarItemKeySub = "YF_PayMentBillSub";
            // The three further detail keys are empty because this bill has a single line table.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "YF_PayMentBillMain";
            MvarReportTitle = "应付退款单";
            // Bill type and sub type are both 2105.
            BillType = "2105";
            HBillSubType = "2105";
        }

        ~ClsYF_PayMentBackBill()
        {
            // The finalizer only drops the reference to the line list.
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet Ds;
                // The key is a long, so it is concatenated as an unquoted numeric literal.
                Ds = oCn.RunProcReturn("Select * from YF_PayMentBillMain Where HInterID=" + lngBillKey.ToString(), "YF_PayMentBillMain");
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    // On this path omodel and DetailColl still hold whatever an earlier call
                    // loaded.
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                // Fields read with ToString().Trim() turn DBNull into an empty string and drop
                // surrounding spaces.
                omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Back, check, make, update, close and delete dates are kept as trimmed text,
                // while HDate goes through isDate.
                omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType is read as a flag through isBool, next to the close date and closer,
                // which are kept as text.
                omodel.HCloseType = ClsPub.isBool(Ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HAccDate = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAccDate"]);
                omodel.HSupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HAccSupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HAccSupID"]);
                omodel.HSSID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HCurID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HExRate"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                // The header amounts are read through isDoule; HExRate and HDiscountRate through isSingle.
                omodel.HSumMoney = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HBankID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HBankID"]);
                omodel.HBankNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankNo"]);
                omodel.HExplanation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HCheckMoney = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HCheckMoney"]);
                omodel.HCheckMoneyFor = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HCheckMoneyFor"]);
                omodel.HRemainMoney = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HRemainMoney"]);
                omodel.HCheckStatus = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckStatus"]);
                omodel.HSSNum = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSSNum"]);
                omodel.HDiscountRate = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HDiscountRate"]);
                omodel.HRelSumMoney = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HRelSumMoney"]);
                omodel.HSumMoneyBB = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSumMoneyBB"]);
                omodel.HRelSumMoneyBB = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HRelSumMoneyBB"]);

                DataSet Dsdetail;
                // The line query uses the same key as the header, and ordering by HEntryID keeps
                // the lines in a fixed sequence.
                Dsdetail = oCn.RunProcReturn("Select * from YF_PayMentBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "YF_PayMentBillSub");

                // Clearing happens only after the header was found, so lines from an earlier bill
                // never mix with this one.
                DetailColl.Clear();
                for (int i = 0; i < Dsdetail.Tables[0].Rows.Count; i++)
                {
                    // A new object per row keeps the list entries independent of each other.
                    ClsYF_PayMentBackBillSub Omodel = new ClsYF_PayMentBackBillSub();
                    Omodel.HInterID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HInterID"]);
                    Omodel.HEntryID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HEntryID"]);
                    Omodel.HSourceInterID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HSourceInterID"]);
                    Omodel.HSourceEntryID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    Omodel.HSourceBillType = Dsdetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    Omodel.HSourceBillNo = Dsdetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    Omodel.HRelationQty = ClsPub.isDoule(Dsdetail.Tables[0].Rows[i]["HRelationQty"]);
                    Omodel.HRelationMoney = ClsPub.isDoule(Dsdetail.Tables[0].Rows[i]["HRelationMoney"]);
                    Omodel.HCloseMan = ClsPub.isStrNull(Dsdetail.Tables[0].Rows[i]["HCloseMan"]);
                    Omodel.HCloseType = ClsPub.isBool(Dsdetail.Tables[0].Rows[i]["HCloseType"]);
                    // The line close date is parsed through isDate, unlike the header dates, which
                    // stay as text.
                    Omodel.HEntryCloseDate = ClsPub.isDate(Dsdetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    Omodel.HRemark = Dsdetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    Omodel.HMaterID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HMaterID"]);
                    Omodel.HUnitID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HUnitID"]);
                    Omodel.HQty = ClsPub.isDoule(Dsdetail.Tables[0].Rows[i]["HQty"]);
                    Omodel.HPrice = ClsPub.isDoule(Dsdetail.Tables[0].Rows[i]["HPrice"]);
                    Omodel.HMoney = ClsPub.isDoule(Dsdetail.Tables[0].Rows[i]["HMoney"]);
                    Omodel.HPOOrderInterID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HPOOrderInterID"]);
                    Omodel.HPOOrderEntryID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    Omodel.HPOOrderBillNo = ClsPub.isStrNull(Dsdetail.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    Omodel.HSeOrderInterID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HSeOrderInterID"]);
                    Omodel.HSeOrderEntryID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    Omodel.HSeOrderBillNo = ClsPub.isStrNull(Dsdetail.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    Omodel.HPOContractInterID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HPOContractInterID"]);
                    Omodel.HPOContractEntryID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HPOContractEntryID"]);
                    Omodel.HPOContractBillNo = ClsPub.isStrNull(Dsdetail.Tables[0].Rows[i]["HPOContractBillNo"]);
                    Omodel.HSeContractInterID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HSeContractInterID"]);
                    Omodel.HSeContractEntryID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HSeContractEntryID"]);
                    Omodel.HSeContractBillNo = ClsPub.isStrNull(Dsdetail.Tables[0].Rows[i]["HSeContractBillNo"]);
                    // The receive bill is linked by number, internal ID and entry ID, the same
                    // pattern used above for order and contract links.
                    Omodel.HReceiveBillNo = ClsPub.isStrNull(Dsdetail.Tables[0].Rows[i]["HReceiveBillNo"]);
                    Omodel.HReceiveBillInterID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HReceiveBillInterID"]);
                    Omodel.HReceiveBillEntryID = ClsPub.isLong(Dsdetail.Tables[0].Rows[i]["HReceiveBillEntryID"]);
                    Omodel.HSourceDate = ClsPub.isStrNull(Dsdetail.Tables[0].Rows[i]["HSourceDate"]);
                    // Source, check and uncheck amounts are read through isSingle, whereas HQty,
                    // HPrice and HMoney above use isDoule.
                    Omodel.HSourceMoney = ClsPub.isSingle(Dsdetail.Tables[0].Rows[i]["HSourceMoney"]);
                    Omodel.HSourceMoneyBB = ClsPub.isSingle(Dsdetail.Tables[0].Rows[i]["HSourceMoneyBB"]);
                    Omodel.HReadyCheckMoney = ClsPub.isSingle(Dsdetail.Tables[0].Rows[i]["HReadyCheckMoney"]);
                    Omodel.HUnCheckMoney = ClsPub.isSingle(Dsdetail.Tables[0].Rows[i]["HUnCheckMoney"]);
                    Omodel.HCheckMoney = ClsPub.isSingle(Dsdetail.Tables[0].Rows[i]["HCheckMoney"]);
                    Omodel.HCheckMoneyBB = ClsPub.isSingle(Dsdetail.Tables[0].Rows[i]["HCheckMoneyBB"]);
                    Omodel.HInovceExRate = ClsPub.isSingle(Dsdetail.Tables[0].Rows[i]["HInovceExRate"]);
                    Omodel.HSourceRemark = ClsPub.isStrNull(Dsdetail.Tables[0].Rows[i]["HSourceRemark"]);
                    DetailColl.Add(Omodel);
                }
                // The success text is set only after every line has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is copied into sReturn before the exception is rethrown. If the
                // failure happens inside the line loop, DetailColl may be left partly filled and
                // omodel already overwritten.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
