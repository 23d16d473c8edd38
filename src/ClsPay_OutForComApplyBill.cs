/*
 * Reads one bill's header row from Pay_OutForComApplyBillMain and its lines from
 * Pay_OutForComApplyBillSub, keyed by the HInterID passed to ShowBill, into the public omodel
 * object and the DetailColl list. The constructor sets the inherited table keys, report title and
 * bill type codes. ShowBill then overwrites omodel and DetailColl in place, so callers read them
 * only after a true return. A failure is reported twice: the message goes into sReturn, and the
 * exception is rethrown.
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
    /// omodel and DetailColl are created once per instance and reused by every ShowBill call, so
    /// any outside reference to DetailColl sees it cleared and refilled on the next load.
    /// </summary>
    public class ClsPay_OutForComApplyBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 主数据
        /// </summary>
        public ClsPay_OutForComApplyBillMain omodel = new ClsPay_OutForComApplyBillMain();
        /// <summary>
        /// 单身数据
        /// </summary>
        public List<ClsPay_OutForComApplyBillSub> DetailColl = new List<ClsPay_OutForComApplyBillSub>();
        /// <summary>
        /// 类似构造函数
        /// </summary>
        public ClsPay_OutForComApplyBill()
            : base()
        {
            // The ForWeb keys name objects separate from the table set on MvarItemKey below;
            // MvarItemKeySub is not assigned here, so it keeps its value from the base class.
            MvarItemKeyForWeb = "h_v_Pay_OutForComApplyBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Pay_OutForComApplyBillSub_ForWeb";
            // ShowBill reads just one detail table; the extra detail keys are set to empty
            // strings.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            // MvarItemKey is the same header table name that ShowBill queries; keep the two in
            // step if the table changes.
            MvarItemKey = "Pay_OutForComApplyBillMain";
            MvarReportTitle = "公出申请单";

            // BillType and HBillSubType get the same code; ShowBill does not use them and copies
            // the stored HBillType and HBillSubType of the row instead.
            BillType = "2220";
            HBillSubType = "2220";

        }
        /// <summary>
        /// 类似析构函数
        /// </summary>
        ~ClsPay_OutForComApplyBill()
        {
            // The finalizer runs only when the garbage collector finalizes the object, not at a
            // time a caller chooses.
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
            // The key is appended to the SQL text, so lngBillKey 1005 gives "...Where
            // HInterID=1005". Query errors and missing columns both end in the catch below; the
            // DataRow name indexer throws ArgumentException for an unknown column.
            try
            {
                //开始显示单据
                DataSet ds = oCn.RunProcReturn("Select * from Pay_OutForComApplyBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_OutForComApplyBillMain");
                // DetailColl,omodel,表都变化
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // When no header matches, omodel and DetailColl are left as they were, still
                    // holding the last bill loaded or fresh defaults, so check the false return
                    // before reading them.
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first returned row is read. ClsPub helpers convert typed columns, while
                // the plain string columns use ToString().Trim(), which turns a DBNull into an
                // empty string.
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
                // Back, check, make, update, close and delete dates are kept as trimmed strings,
                // unlike HDate, which goes through ClsPub.isDate.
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
                // Department and group are stored as ids only; no names are read for this bill.
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HTarget = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HTarget"]);
                omodel.HLeaveName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLeaveName"]);
                omodel.HAddress = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddress"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                // The detail query runs after the header is copied, so if it throws, omodel
                // already holds the new bill while DetailColl still holds the old lines.
                DataSet dsSub = oCn.RunProcReturn(
                                "Select * from Pay_OutForComApplyBillSub Where HInterID=" +
                                lngBillKey.ToString() +
                                " order by HEntryID ", "Pay_OutForComApplyBillSub");
                // Clearing keeps repeated calls from appending to the previous bill's lines. With
                // zero detail rows the list ends empty and the method still returns true.
                DetailColl.Clear();
                // Rows come back sorted by HEntryID, so stored entries 3, 1, 2 end up as
                // DetailColl[0], [1], [2] = entries 1, 2, 3.
                for (var j = 0; j < dsSub.Tables[0].Rows.Count; j++)
                {
                    // Each row needs its own model instance; reusing one object would make every
                    // list element the same reference.
                    ClsPay_OutForComApplyBillSub oSubModel = new ClsPay_OutForComApplyBillSub();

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

                    oSubModel.HEmpID = ClsPub.isLong(dsSub.Tables[0].Rows[j]["HEmpID"]);
                    oSubModel.HShiftsID = ClsPub.isLong(dsSub.Tables[0].Rows[j]["HShiftsID"]);
                    // Start and end times stay strings, while the rest, planned and actual time
                    // figures are converted with ClsPub.isSingle.
                    oSubModel.HBTimes = ClsPub.isStrNull(dsSub.Tables[0].Rows[j]["HBTimes"]);
                    oSubModel.HETimes = ClsPub.isStrNull(dsSub.Tables[0].Rows[j]["HETimes"]);
                    oSubModel.HRestFlag = ClsPub.isBool(dsSub.Tables[0].Rows[j]["HRestFlag"]);
                    oSubModel.HRestTimes = ClsPub.isSingle(dsSub.Tables[0].Rows[j]["HRestTimes"]);
                    oSubModel.HTimes = ClsPub.isSingle(dsSub.Tables[0].Rows[j]["HTimes"]);
                    oSubModel.HRelTimes = ClsPub.isSingle(dsSub.Tables[0].Rows[j]["HRelTimes"]);
                    oSubModel.HWorkShop = ClsPub.isStrNull(dsSub.Tables[0].Rows[j]["HWorkShop"]);
                    
                    

                    DetailColl.Add(oSubModel); //单身完毕！

                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception e)
            {
                // sReturn is written through the ref before the rethrow, so a caller that catches
                // the exception can still read the message.
                sReturn = e.Message; 
                throw e;
            }
         
        }
    }
}
