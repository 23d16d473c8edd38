/*
 * Loads one bill header from Pay_SubsidyChangeBillMain and its lines from Pay_SubsidyChangeBillSub
 * into omodel and DetailColl for the HInterID given to ShowBill. The header carries the money
 * amounts and flags; each detail line carries only the shared source, close and remark columns.
 * The constructor configures table keys, title and bill codes on the base class before any load. A
 * failed load sets sReturn and rethrows.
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
    /// omodel and DetailColl belong to the instance and are refreshed in place by every ShowBill.
    /// </summary>
    public class ClsPay_SubsidyChangeBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 主数据
        /// </summary>
        public ClsPay_SubsidyChangeBillMain omodel = new ClsPay_SubsidyChangeBillMain();
        /// <summary>
        /// 单身数据
        /// </summary>
        public List<ClsPay_SubsidyChangeBillSub> DetailColl = new List<ClsPay_SubsidyChangeBillSub>();
        /// <summary>
        /// 类似构造函数
        /// </summary>
        public ClsPay_SubsidyChangeBill()
            : base()
        {
            // MvarItemKeySub and MvarItemKey hold the detail and header table names, matching the
            // ones queried in ShowBill.
            MvarItemKeySub = "Pay_SubsidyChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_SubsidyChangeBillMain";
            MvarReportTitle = "补助调整单";

            // BillType and HBillSubType share one code; omodel gets the stored values from the
            // row, not these.
            BillType = "2234";
            HBillSubType = "2234";

        }
        /// <summary>
        /// 类似析构函数
        /// </summary>
        ~ClsPay_SubsidyChangeBill()
        {
            // The finalizer only runs when the collector reclaims the object.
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
            // lngBillKey 7 produces "...Where HInterID=7". Errors from the query or from a missing
            // column name are caught below.
            try
            {
                //开始显示单据
                DataSet ds = oCn.RunProcReturn("Select * from Pay_SubsidyChangeBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_SubsidyChangeBillMain");
                // DetailColl,omodel,表都变化
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // On a missing header the previous omodel and DetailColl remain, so the false
                    // return must be checked.
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first row is copied; ToString().Trim() columns become an empty string
                // for DBNull.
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
                // HAddFlag is kept as a string, while HWriteFlag is converted to bool with
                // ClsPub.isBool.
                omodel.HChangeReason = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HChangeReason"]);
                omodel.HAddFlag = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddFlag"]);
                // HMoney, HDiscount and HCash are each converted with ClsPub.isDoule and taken as
                // stored; nothing here checks them against one another.
                omodel.HMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HMoney"]);
                omodel.HDiscount = ClsPub.isDoule(ds.Tables[0].Rows[0]["HDiscount"]);
                omodel.HCash = ClsPub.isDoule(ds.Tables[0].Rows[0]["HCash"]);
                omodel.HWriteFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HWriteFlag"]);
                // The header is already filled at this point, so an exception here leaves the new
                // omodel beside the old lines.
                DataSet dsSub = oCn.RunProcReturn(
                                "Select * from Pay_SubsidyChangeBillSub Where HInterID=" +
                                lngBillKey.ToString() +
                                " order by HEntryID ", "Pay_SubsidyChangeBillSub");
                // Clear stops lines from one load piling onto the next; an empty result leaves the
                // list empty and still returns true.
                DetailColl.Clear();
                // The rows are already sorted by HEntryID, so entries 2 and 5 land at
                // DetailColl[0] and [1].
                for (var j = 0; j < dsSub.Tables[0].Rows.Count; j++)
                {
                    ClsPay_SubsidyChangeBillSub oSubModel = new ClsPay_SubsidyChangeBillSub();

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

                    // Each line holds only the shared source, relation, close and remark fields.
                    DetailColl.Add(oSubModel); //单身完毕！

                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception e)
            {
                // sReturn is set through the ref before the rethrow, so a catching caller sees the
                // message.
                sReturn = e.Message; 
                throw e;
            }
         
        }
    }
}
