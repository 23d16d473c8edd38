/*
 * Loads a payment bill, with bill type code 2103, into a header model and a list of detail lines.
 * The constructor sets the names the ClsXt_BaseBill base works with. ShowBill then queries
 * YF_PayMentBillMain for one HInterID and copies the row into omodel. It next queries
 * YF_PayMentBillSub for the same HInterID, ordered by HEntryID, and rebuilds DetailColl from the
 * result. A missing header returns false with sReturn set; any other failure rethrows after
 * putting the message in sReturn.
 */
using System;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
namespace DAL
{
    /// <summary>
    /// Payment bill data access built on ClsXt_BaseBill, whose oCn connection and key fields it
    /// uses.
    /// </summary>
    public class ClsYF_PayMentBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model reused across loads; each ShowBill call writes its fields again rather than
        /// creating a new instance.
        /// </summary>
        public ClsYF_PayMentBillMain omodel = new ClsYF_PayMentBillMain();
        /// <summary>
        /// Detail lines in HEntryID order, emptied and refilled by every ShowBill call that finds a
        /// header row.
        /// </summary>
        public List<ClsYF_PayMentBillSub> DetailColl = new List<ClsYF_PayMentBillSub>();

        /// <summary>
        /// Fills the base class keys: header and detail web view names, detail and header table
        /// names, report title and bill type codes.
        /// </summary>
        public ClsYF_PayMentBill()
        {
            //要取的单据编码
            MvarItemKeyForWeb = "h_v_YF_PayMentBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_YF_PayMentBillSub_ForWeb";
            // Detail table key; ShowBill reads its detail rows from this same table.
            MvarItemKeySub = "YF_PayMentBillSub";
            // The extra detail keys are set to empty strings; only one detail table is loaded.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Header table key, the same table ShowBill queries for the header row.
            MvarItemKey = "YF_PayMentBillMain";
            MvarReportTitle = "付款单";
            // The bill type and the subtype share the code 2103.
            BillType = "2103";
            HBillSubType = "2103";
        }
        /// <summary>
        /// The finalizer clears the detail list reference.
        /// </summary>
        ~ClsYF_PayMentBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns true and fills omodel and DetailColl when a header row exists for lngBillKey;
        /// otherwise returns false with a not-found message.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // A failure partway through leaves omodel partly overwritten and DetailColl possibly
            // partly filled, because both are updated in place.
            try
            {
                // The key is appended to the query text as a number; for lngBillKey 2001 the text
                // is Select * from YF_PayMentBillMain Where HInterID=2001.
                DataSet dsMain = oCn.RunProcReturn("Select * from YF_PayMentBillMain Where HInterID=" + lngBillKey.ToString(), "YF_PayMentBillMain");
                // Zero rows is the only case reported through a false return; omodel and
                // DetailColl are left as they were.
                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                ((ClsXt_BaseBillMain)omodel).HYear = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HYear"]);
                ((ClsXt_BaseBillMain)omodel).HPeriod = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HPeriod"]);
                ((ClsXt_BaseBillMain)omodel).HBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillType"]);
                ((ClsXt_BaseBillMain)omodel).HBillSubType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillSubType"]);
                ((ClsXt_BaseBillMain)omodel).HInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HInterID"]);
                ((ClsXt_BaseBillMain)omodel).HDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HDate"]);
                ((ClsXt_BaseBillMain)omodel).HBillNo = dsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HBillStatus = ClsPub.isInt(dsMain.Tables[0].Rows[0]["HBillStatus"]);
                ((ClsXt_BaseBillMain)omodel).HCheckItemNowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                ((ClsXt_BaseBillMain)omodel).HCheckItemNextID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                ((ClsXt_BaseBillMain)omodel).HCheckFlowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                ((ClsXt_BaseBillMain)omodel).HRemark = dsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HBackDate = dsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HBacker = dsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HCheckDate = dsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HChecker = dsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HMaker = dsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HMakeDate = dsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HUpDateDate = dsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HUpDater = dsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HCloseDate = dsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HCloseMan = dsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HCloseType = ClsPub.isBool(dsMain.Tables[0].Rows[0]["HCloseType"]);
                ((ClsXt_BaseBillMain)omodel).HDeleteDate = dsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                ((ClsXt_BaseBillMain)omodel).HDeleteMan = dsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                //类信息
                //业务日期
                omodel.HAccDate = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HAccDate"]);
                //付款方
                omodel.HSupID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HSupID"]);
                //收款方
                omodel.HAccSupID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HAccSupID"]);
                //结算账户
                omodel.HSSID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HSSID"]);
                //币别
                omodel.HCurID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCurID"]);
                //汇率
                omodel.HExRate = ClsPub.isSingle(dsMain.Tables[0].Rows[0]["HExRate"]);
                //部门
                omodel.HDeptID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HDeptID"]);
                //业务员
                omodel.HEmpID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HEmpID"]);
                //合计金额
                omodel.HSumMoney = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HSumMoney"]);
                //汇票标识
                omodel.HBankID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HBankID"]);
                //汇票号
                omodel.HBankNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBankNo"]);
                //摘要
                omodel.HExplanation = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HExplanation"]);
                //发票号码
                omodel.HInnerBillNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HInnerBillNo"]);
                //核算模块
                //已核销金额(本位币)
                omodel.HCheckMoney = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HCheckMoney"]);
                //已核销金额
                omodel.HCheckMoneyFor = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HCheckMoneyFor"]);
                //未核销金额
                omodel.HRemainMoney = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HRemainMoney"]);
                //核销状态
                omodel.HCheckStatus = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckStatus"]);
                //结算号
                omodel.HSSNum = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HSSNum"]);
                //折扣比率
                omodel.HDiscountRate = ClsPub.isSingle(dsMain.Tables[0].Rows[0]["HDiscountRate"]);
                //关联退票金额(外币)
                omodel.HRelSumMoney = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HRelSumMoney"]);
                //合计金额(本位币)
                omodel.HSumMoneyBB = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HSumMoneyBB"]);
                //关联退票金额(本位币)
                omodel.HRelSumMoneyBB = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HRelSumMoneyBB"]);
                //显示明细
                DataSet dsSub = oCn.RunProcReturn("Select * from YF_PayMentBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "YF_PayMentBillSub");
                //显示明细
                DetailColl.Clear();
                // The loop runs once per detail row; a bill with no detail rows still returns
                // true, with DetailColl empty.
                for (int i = 0; i < dsSub.Tables[0]. Rows.Count; i++)
                {
                    // Each row gets its own detail object, filled first through the
                    // ClsXt_BaseBillSub fields, then through the fields of this bill.
                    ClsYF_PayMentBillSub osub = new ClsYF_PayMentBillSub();
                    //公共字段
                    ((ClsXt_BaseBillSub)osub).HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                    ((ClsXt_BaseBillSub)osub).HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                    ((ClsXt_BaseBillSub)osub).HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    ((ClsXt_BaseBillSub)osub).HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    ((ClsXt_BaseBillSub)osub).HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    ((ClsXt_BaseBillSub)osub).HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    ((ClsXt_BaseBillSub)osub).HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"]);
                    ((ClsXt_BaseBillSub)osub).HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    ((ClsXt_BaseBillSub)osub).HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCloseMan"]);
                    ((ClsXt_BaseBillSub)osub).HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i]["HCloseType"]);
                    ((ClsXt_BaseBillSub)osub).HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    ((ClsXt_BaseBillSub)osub).HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    //类信息
                    osub.HMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterID"]);
                    // Unit, quantity, price and amount come straight from the row. HMoney is not
                    // recomputed from HQty times HPrice here, so a line with HQty 2 and HPrice 5
                    // keeps whatever HMoney the table holds.
                    osub.HUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitID"]);
                    osub.HQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQty"]);
                    osub.HPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HPrice"]);
                    osub.HMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HMoney"]);
                    // The HPOOrder link uses an internal ID, an entry ID and a bill number; the
                    // HSeOrder, HPOContract, HSeContract and HReceiveBill links that follow use
                    // the same three fields.
                    osub.HPOOrderInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    osub.HPOOrderEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    osub.HPOOrderBillNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    osub.HSeOrderInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    osub.HSeOrderEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    osub.HSeOrderBillNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    osub.HPOContractInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOContractInterID"]);
                    osub.HPOContractEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOContractEntryID"]);
                    osub.HPOContractBillNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HPOContractBillNo"]);
                    osub.HSeContractInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSeContractInterID"]);
                    osub.HSeContractEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSeContractEntryID"]);
                    osub.HSeContractBillNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSeContractBillNo"]);
                    // The HReceiveBill fields are read bill number first; each assignment reads
                    // its own column, so the order has no effect.
                    osub.HReceiveBillNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HReceiveBillNo"]);
                    osub.HReceiveBillInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HReceiveBillInterID"]);
                    osub.HReceiveBillEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HReceiveBillEntryID"]);
                    // HSourceDate is kept as a string, not converted to a date like
                    // HEntryCloseDate above.
                    osub.HSourceDate = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSourceDate"]);
                    // From here on, source and checking amounts are converted with isSingle, while
                    // HQty, HPrice and HMoney above use isDoule.
                    osub.HSourceMoney = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HSourceMoney"]);
                    osub.HSourceMoneyBB = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HSourceMoneyBB"]);
                    // HReadyCheckMoney, HUnCheckMoney and HCheckMoney are loaded as stored; no
                    // balance among them is checked or computed.
                    osub.HReadyCheckMoney = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HReadyCheckMoney"]);
                    osub.HUnCheckMoney = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HUnCheckMoney"]);
                    osub.HCheckMoney = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HCheckMoney"]);
                    osub.HCheckMoneyBB = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HCheckMoneyBB"]);
                    osub.HInovceExRate = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HInovceExRate"]);
                    osub.HSourceRemark = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSourceRemark"]);
                    // Items are added in query order, so DetailColl index 0 holds the lowest
                    // HEntryID.
                    DetailColl.Add(osub);
                }
                // Reached only after all detail rows have been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Error)
            {
                // The message is placed in sReturn before rethrowing, so callers that catch the
                // exception can still read it.
                sReturn = Error.Message; throw Error;
            }

        }

    }
}
