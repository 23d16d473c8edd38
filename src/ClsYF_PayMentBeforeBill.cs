/*
 * Loads one prepayment bill, with bill type code 2104, from the database into a header model and a
 * list of detail lines. The constructor sets the table and view keys, report title and bill type
 * codes that the ClsXt_BaseBill base works with. ShowBill reads the header row from
 * YF_PayMentBillMain by internal ID and copies the shared header fields and the payment fields
 * into omodel. It then reads the matching YF_PayMentBillSub rows in HEntryID order and rebuilds
 * DetailColl from them. Callers read the public omodel and DetailColl after ShowBill returns true.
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
    /// 预付款单
    /// </summary>
    public class ClsYF_PayMentBeforeBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded bill; ShowBill overwrites its fields in place rather than replacing
        /// the object, so a reference held by a caller sees each new load.
        /// </summary>
        public ClsYF_PayMentBeforeBillMain omodel = new ClsYF_PayMentBeforeBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, one per YF_PayMentBillSub row, kept in ascending
        /// HEntryID order; ShowBill clears and refills it.
        /// </summary>
        public List<ClsYF_PayMentBeforeBillSub> DetailColl = new List<ClsYF_PayMentBeforeBillSub>();

        /// <summary>
        /// Sets the keys the base bill class uses: web view names for header and detail, the detail
        /// table name, the header table name, the report title and the bill type codes.
        /// </summary>
        public ClsYF_PayMentBeforeBill()
        {
            //要打开的单据窗体
            MvarItemKeyForWeb = "h_v_YF_PayMentBeforeBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_YF_PayMentBeforeBillSub_ForWeb";
            // Detail table name; it is the same table ShowBill reads detail rows from.
            MvarItemKeySub = "YF_PayMentBillSub";
            // The second to fourth detail keys are left empty, as this bill loads only one set of
            // detail lines.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            //要取的单据编码
            MvarItemKey = "YF_PayMentBillMain";
            //报表名称
            MvarReportTitle = "预付款单";
            //单据类型
            BillType = "2104";
            // The subtype is set equal to the bill type, so the two codes are the same for this
            // bill.
            HBillSubType = "2104";
        }
        //析购函数
        ~ClsYF_PayMentBeforeBill()
        {
            // The finalizer drops the reference to the detail list when the object is collected.
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据,返回单据的DataSet  
        /// </summary>
        /// <param name="lngBillKey">主表单据内码</param>
        /// <param name="sReturn">返回提示信息</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Any failure while reading or converting sets sReturn to the exception message and
            // rethrows, so callers get both; omodel may then hold a mix of old and new values,
            // since it is filled field by field.
            try
            {
                //显示主表
                DataSet dsMain = oCn.RunProcReturn("Select * from YF_PayMentBillMain Where HInterID=" + lngBillKey.ToString(), "YF_PayMentBillMain");
                // With no header row the method stops before touching omodel or DetailColl, so
                // both keep whatever the previous load left in them. For example, lngBillKey 1001
                // builds the query with HInterID=1001, and if that matches zero rows the method
                // returns false.
                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //显示主表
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
                // Builds one detail object per row. With three rows whose HEntryID values are 1, 2
                // and 3, DetailColl ends with three items in that order; with no rows it stays
                // empty and the method still succeeds.
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    // Each row gets a new object, so the list items are independent. The shared
                    // base fields are set first through the base detail type, then the fields
                    // specific to this bill.
                    ClsYF_PayMentBeforeBillSub osub = new ClsYF_PayMentBeforeBillSub();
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
                    // Unit, quantity, price and amount of the line are read as stored; nothing
                    // here recomputes the amount from quantity and price.
                    osub.HUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitID"]);
                    osub.HQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQty"]);
                    osub.HPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HPrice"]);
                    osub.HMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HMoney"]);
                    // The HPOOrder link is held as an internal ID, an entry ID and a bill number;
                    // the HSeOrder, HPOContract, HSeContract and HReceiveBill links below use the
                    // same three fields.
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
                    // For the HReceiveBill link the bill number is read before its IDs; each
                    // assignment reads its own column, so the order of these lines does not
                    // matter.
                    osub.HReceiveBillNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HReceiveBillNo"]);
                    osub.HReceiveBillInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HReceiveBillInterID"]);
                    osub.HReceiveBillEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HReceiveBillEntryID"]);
                    // The amounts in this block go through isSingle, unlike HQty, HPrice and
                    // HMoney above, which go through isDoule; HSourceDate is kept as a string
                    // rather than converted to a date.
                    osub.HSourceDate = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSourceDate"]);
                    osub.HSourceMoney = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HSourceMoney"]);
                    osub.HSourceMoneyBB = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HSourceMoneyBB"]);
                    // HReadyCheckMoney, HUnCheckMoney, HCheckMoney and HCheckMoneyBB are loaded as
                    // stored; none of them is derived from the others here.
                    osub.HReadyCheckMoney = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HReadyCheckMoney"]);
                    osub.HUnCheckMoney = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HUnCheckMoney"]);
                    osub.HCheckMoney = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HCheckMoney"]);
                    osub.HCheckMoneyBB = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HCheckMoneyBB"]);
                    osub.HInovceExRate = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HInovceExRate"]);
                    osub.HSourceRemark = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSourceRemark"]);
                    // Items are appended in query order, so the list index follows HEntryID.
                    DetailColl.Add(osub);
                }
                // The success message is set only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Error)
            {
                // Because the exception is rethrown after sReturn is set, a false return happens
                // only when the header is missing; every other failure reaches the caller as an
                // exception.
                sReturn = Error.Message; throw Error;
            }

        }

    }
}
