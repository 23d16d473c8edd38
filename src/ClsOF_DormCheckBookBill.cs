/*
 * Loads one check-record bill, a header row from OF_DormCheckBookBillMain and its line rows from
 * OF_DormCheckBookBillSub, matched on HInterID. The header goes into omodel and the lines into
 * DetailColl. The constructor first sets the table keys, report title and bill type codes on
 * fields inherited from the base bill class. Callers call ShowBill and, when it returns true, read
 * the two public fields.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using System.Collections.Generic;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// DAL_OF_DormCheckBookBill 的摘要说明
    /// </summary> OF_DormCheckBookBill
    public class ClsOF_DormCheckBookBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded. ShowBill assigns into this same object, so a caller
        /// holding the reference sees the new values after each call.
        /// </summary>
        public ClsOF_DormCheckBookBillMain omodel = new ClsOF_DormCheckBookBillMain();
        /// <summary>
        /// Line rows of the last bill loaded, in HEntryID order. ShowBill clears and refills this
        /// list, so a successful call leaves only lines of the requested bill.
        /// </summary>
        public List<ClsOF_DormCheckBookBillSub> DetailColl = new List<ClsOF_DormCheckBookBillSub>();
        public ClsOF_DormCheckBookBill()
        {
            // Only one line table is used here, so the three extra sub keys below are set to empty
            // strings.
            MvarItemKeySub = "OF_DormCheckBookBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_DormCheckBookBillMain"; //主表用于保存单据
            MvarReportTitle = "检查记录登记表";
            // BillType and HBillSubType are given the same code.
            BillType = "7813";   //--单据类型
            HBillSubType = "7813";
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the object and drops its reference to the line
        /// list.
        /// </summary>
        ~ClsOF_DormCheckBookBill()
        {
            DetailColl = null;

        }


        /// <summary>
        /// Returns true after filling omodel and DetailColl when a header with HInterID equal to
        /// lngBillKey exists, and false with a not-found message otherwise. For example, a key of
        /// 1005 gives the query "...Where HInterID=1005".
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsFrom = oCn.RunProcReturn("Select * from OF_DormCheckBookBillMain Where HInterID=" + lngBillKey.ToString(), "OF_DormCheckBookBillMain");
                if (dsFrom.Tables[0].Rows.Count == 0)
                {
                    // The method returns here before touching omodel or DetailColl, so both keep
                    // whatever an earlier call loaded.
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first returned row is read. Each column goes through a ClsPub converter
                // or through ToString().Trim(), chosen by the type of the target field.
                omodel.HYear = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsFrom.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dsFrom.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsFrom.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsFrom.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates are kept as trimmed text,
                // while HDate above goes through isDate.
                omodel.HBackDate = dsFrom.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsFrom.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsFrom.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsFrom.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsFrom.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsFrom.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsFrom.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsFrom.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsFrom.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsFrom.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsFrom.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsFrom.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsFrom.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HManagerID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HManagerID"]);
                omodel.HKeepID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HKeepID"]);
                omodel.HMainSourceBillType = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HMainSourceBillNo"]);

                // Lines are fetched only once the header was found, with the same key. They are
                // sorted by HEntryID so DetailColl keeps entry order.
                DataSet dsFromEntry = oCn.RunProcReturn("Select * from OF_DormCheckBookBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_DormCheckBookBillSub");
                // Clearing before the loop stops a second call from appending a new bill's lines
                // after the old ones. A bill with no line rows leaves the list empty and still
                // returns true.
                DetailColl.Clear();
                for (int i = 0; i < dsFromEntry.Tables[0].Rows.Count; i++)
                {

                    ClsOF_DormCheckBookBillSub ItemClass = new ClsOF_DormCheckBookBillSub();   //--单据行对象
                    ItemClass.HInterID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HInterID"]);
                    ItemClass.HEntryID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HEntryID"]);
                    ItemClass.HSourceInterID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HSourceInterID"]);
                    ItemClass.HSourceEntryID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HSourceEntryID"]);
                    ItemClass.HSourceBillType = dsFromEntry.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    ItemClass.HSourceBillNo = dsFromEntry.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    ItemClass.HRelationQty = ClsPub.isDoule(dsFromEntry.Tables[0].Rows[i]["HRelationQty"]);
                    ItemClass.HRelationMoney = ClsPub.isDoule(dsFromEntry.Tables[0].Rows[i]["HRelationMoney"]);
                    ItemClass.HCloseMan = ClsPub.isStrNull(dsFromEntry.Tables[0].Rows[i]["HCloseMan"]);
                    ItemClass.HCloseType = ClsPub.isBool(dsFromEntry.Tables[0].Rows[i]["HCloseType"]);
                    ItemClass.HEntryCloseDate = ClsPub.isDate(dsFromEntry.Tables[0].Rows[i]["HEntryCloseDate"]);
                    ItemClass.HRemark = dsFromEntry.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    ItemClass.HBuildingID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HBuildingID"]);
                    ItemClass.HDormID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HDormID"]);
                    ItemClass.HBedNo = dsFromEntry.Tables[0].Rows[i]["HBedNo"].ToString().Trim();
                    ItemClass.HCheckItem = dsFromEntry.Tables[0].Rows[i]["HCheckItem"].ToString().Trim();
                    ItemClass.HCheckStd = dsFromEntry.Tables[0].Rows[i]["HCheckStd"].ToString().Trim();
                    ItemClass.HCheckResult = dsFromEntry.Tables[0].Rows[i]["HCheckResult"].ToString().Trim();
                    DetailColl.Add(ItemClass);

                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message goes into sReturn and the exception is rethrown, so callers get
                // both. omodel may already hold some fields assigned before the failure.
                sReturn = e.Message;
                throw (e);
            }
        }
    }
}
