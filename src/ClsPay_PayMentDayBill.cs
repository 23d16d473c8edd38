/*
 * Loads one bill from Pay_PayMentDayBillMain and its per-employee lines from Pay_PayMentDayBillSub
 * into omodel and DetailColl, selected by the HInterID given to ShowBill. The constructor sets the
 * header and detail table keys, report title and bill type codes on the base class. ShowBill reads
 * the header first, returns false if it is absent, and otherwise rebuilds DetailColl in HEntryID
 * order. Errors reach the caller both in sReturn and as the rethrown exception.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using System.Windows.Forms;
using System.Collections.Generic;
using Control = System.Windows.Forms.Control;
using Model;


namespace DAL
{
    /// <summary>
    /// A single header object and list per instance are overwritten by each ShowBill call rather
    /// than replaced.
    /// </summary>
    public class ClsPay_PayMentDayBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 主数据
        /// </summary>
        public ClsPay_PayMentDayBillMain omodel = new ClsPay_PayMentDayBillMain();
        /// <summary>
        /// 单身数据
        /// </summary>
        public List<ClsPay_PayMentDayBillSub> DetailColl = new List<ClsPay_PayMentDayBillSub>();
        /// <summary>
        /// 类似构造函数
        /// </summary>
        public ClsPay_PayMentDayBill()
            : base()
        {
            // MvarItemKeySub and MvarItemKey hold the same two table names that ShowBill queries
            // directly; a rename must change both places.
            MvarItemKeySub = "Pay_PayMentDayBillSub";
            // Only one detail table is used, so the other detail keys are emptied.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_PayMentDayBillMain";
            MvarReportTitle = "日工资单";

            // The same code goes into BillType and HBillSubType; ShowBill takes the row's own
            // stored values for omodel.
            BillType = "2236";
            HBillSubType = "2236";

        }
        /// <summary>
        /// 类似析构函数
        /// </summary>
        ~ClsPay_PayMentDayBill()
        {
            // Runs only during garbage collection; it changes nothing for a live instance.
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据，变化单据内部数据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">典型的返回代码， 就是把错误信息返回出来！</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // With lngBillKey 42 the header query reads "...Where HInterID=42". Any exception,
            // including ArgumentException from a column name not in the result, goes to the catch.
            try
            {
                //开始显示单据
                DataSet ds = oCn.RunProcReturn("Select * from Pay_PayMentDayBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_PayMentDayBillMain");
                // DetailColl,omodel,表都变化
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // omodel and DetailColl are not touched on this path and keep their previous
                    // contents.
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 is read. Typed columns pass through ClsPub converters; plain
                // ToString().Trim() columns turn DBNull into an empty string.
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
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                
                // Department and group names are columns of the header row itself, read next to
                // their ids without a second lookup.
                omodel.HDeptName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeptName"]);
                omodel.HGroupName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HGroupName"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                // This runs after omodel is already filled, so a failure here leaves the new
                // header paired with the old DetailColl.
                DataSet dsSub = oCn.RunProcReturn(
                                "Select * from Pay_PayMentDayBillSub Where HInterID=" +
                                lngBillKey.ToString() +
                                " order by HEntryID ", "Pay_PayMentDayBillSub");
                // Without this Clear, a second ShowBill would append to the first bill's lines.
                // Zero detail rows leave an empty list and a true result.
                DetailColl.Clear();
                // HEntryID ordering means DetailColl[0] is the lowest entry number, for example
                // entry 1 before entries 2 and 3.
                for (var j = 0; j < dsSub.Tables[0].Rows.Count; j++)
                {
                    // A fresh model per row keeps list elements independent.
                    ClsPay_PayMentDayBillSub oSubModel = new ClsPay_PayMentDayBillSub();

                    //单据
                    oSubModel.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[j]["HInterID"]);
                    oSubModel.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[j]["HEntryID"]);
                    oSubModel.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[j]["HSourceInterID"]);
                    oSubModel.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[j]["HSourceEntryID"]);
                    oSubModel.HSourceBillType = dsSub.Tables[0].Rows[j]["HSourceBillType"].ToString().Trim();
                    oSubModel.HSourceBillNo = dsSub.Tables[0].Rows[j]["HSourceBillNo"].ToString().Trim();
                    oSubModel.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[j]["HRelationQty"]);
                    oSubModel.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[j]["HRelationMoney"]);
                    oSubModel.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[j]["HCloseMan"]);
                    oSubModel.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[j]["HCloseType"]);
                    oSubModel.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[j]["HEntryCloseDate"]);
                    oSubModel.HRemark = dsSub.Tables[0].Rows[j]["HRemark"].ToString().Trim();

                    // Employee name and type come from columns of the detail row; the query joins
                    // nothing.
                    oSubModel.HEmpID = ClsPub.isLong(dsSub.Tables[0].Rows[j]["HEmpID"]);
                    oSubModel.HEmpName = ClsPub.isStrNull(dsSub.Tables[0].Rows[j]["HEmpName"]);
                    oSubModel.HEmpType = ClsPub.isStrNull(dsSub.Tables[0].Rows[j]["HEmpType"]);
                    oSubModel.HPostID = ClsPub.isLong(dsSub.Tables[0].Rows[j]["HPostID"]);
                    // Pay, hour and total figures are converted with ClsPub.isSingle, while
                    // HRelationQty and HRelationMoney above use isDoule. The method takes
                    // HPayTotal and HAvghourPay as stored and does not recompute them from the
                    // other figures.
                    oSubModel.HPiecePay = ClsPub.isSingle(dsSub.Tables[0].Rows[j]["HPiecePay"]);
                    oSubModel.HTimesPay = ClsPub.isSingle(dsSub.Tables[0].Rows[j]["HTimesPay"]);
                    oSubModel.HWorkTimes = ClsPub.isSingle(dsSub.Tables[0].Rows[j]["HWorkTimes"]);
                    oSubModel.HPayTotal = ClsPub.isSingle(dsSub.Tables[0].Rows[j]["HPayTotal"]);
                    oSubModel.HAvghourPay = ClsPub.isSingle(dsSub.Tables[0].Rows[j]["HAvghourPay"]);
                    oSubModel.HRemark = ClsPub.isStrNull(dsSub.Tables[0].Rows[j]["HRemark"]);
                    // Lines are added in query order, so list position follows HEntryID.
                    DetailColl.Add(oSubModel); //单身完毕！

                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception e)
            {
                // sReturn gets the message through the ref before the exception propagates, so it
                // is readable in the caller's catch.
                sReturn = e.Message; 
                throw e;
            }
         
        }
    }
}
