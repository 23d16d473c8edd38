/*
 * Stores and loads the header record of a task pause bill in the Sc_ICMOPauseBillMain table,
 * building each SQL statement as text and running it through the shared connection oCn. The public
 * omodel object is where data is exchanged: callers fill it before AddBill or ModifyBill, and
 * ShowBill fills it from the row it reads. AddBill and ModifyBill run their writes inside a
 * transaction, roll it back on any exception, and rethrow. ShowBill only reads and opens no
 * transaction. Each text value passes through SqlText before it is placed between quotes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Model;
using DBUtility;


namespace DAL
{
    /// <summary>
    /// Table names, report title and bill type are set in the constructor, so an instance is set up
    /// for this bill before any method runs.
    /// </summary>
    public class ClsSc_ICMOPauseBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header values shared by all three methods. ModifyBill and AddBill read from it, and
        /// ShowBill overwrites its fields, so one instance can load a bill, let the caller change
        /// fields, then save it.
        /// </summary>
        public ClsSc_ICMOPauseBillMain omodel = new ClsSc_ICMOPauseBillMain();
        //定义单据体的Collection
        public List<ClsSc_ICMOPauseBillSub> DetailColl = new List<ClsSc_ICMOPauseBillSub>();

        //构造和析构							   
        public ClsSc_ICMOPauseBill()
        {

            // Main table and first detail table names. The other three detail slots are left empty
            // for this bill.
            MvarItemKeySub = "Sc_ICMOPauseBillSub";  //按从表顺序设置
            MvarItemKeySub2 = "";  //按从表顺序设置
            MvarItemKeySub3 = ""; //按从表顺序设置
            MvarItemKeySub4 = "";  //按从表顺序设置
            MvarItemKey = "Sc_ICMOPauseBillMain"; //通用主表名称
            MvarReportTitle = "任务挂起记录表";  //设置报表主标题文字，单据不同，报表不同
            // Bill type code written to HBillType on insert and passed to ClsPub.CreateBillID to
            // obtain the new HInterID.
            BillType = "3730";

           

        }

        /// <summary>
        /// Finalizer that drops the reference to the detail list.
        /// </summary>
        ~ClsSc_ICMOPauseBill()
        {

            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal: O'Brien
        /// becomes O''Brien. A null input gives null, and string concatenation renders that as an
        /// empty literal ''.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }


        #region "修改"
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The transaction is opened before the UPDATE so that the UPDATE and
                // DeleteRelation commit or roll back together. The UPDATE overwrites every header
                // column except bill number, date, year, period and audit fields, matching the row
                // by HInterID = lngBillKey. Numbers go in unquoted and dates as DateTime.ToString
                // text.
                oCn.BeginTran();


                //修改单据表头
                oCn.RunProc("UpDate Sc_ICMOPauseBillMain set   HICMOInterID=" + omodel.HICMOInterID.ToString() + ",HICMOBillNo='" + SqlText(omodel.HICMOBillNo) + "',HRemark='" + SqlText(omodel.HRemark) + "',HSplitNO='" + SqlText(omodel.HSplitNO) + "',HSourceID=" + omodel.HSourceID.ToString() + ",HWorkerID=" + omodel.HWorkerID.ToString() + ",HWorkerNumber='" + SqlText(omodel.HWorkerNumber) + "',HBeginDate='" + omodel.HBeginDate.ToString() + "',HEndDate='" + omodel.HEndDate.ToString() + "',HPauseReason='" + SqlText(omodel.HPauseReason) + "',HReasonID=" + omodel.HReasonID.ToString() + ",HSourceInterID=" + omodel.HSourceInterID.ToString() + ",HSourceEntryID=" + omodel.HSourceEntryID.ToString() + ",HSourceBillNo='" + SqlText(omodel.HSourceBillNo) + "',HSourceBillType='" + SqlText(omodel.HSourceBillType) + "',HRelationInterID=" + omodel.HRelationInterID.ToString() + ",HRelationEntryID=" + omodel.HRelationEntryID.ToString() + ",HRelationBillNo='" + SqlText(omodel.HRelationBillNo) + "' where HInterID=" + lngBillKey.ToString() + "");




                // Runs inside the same transaction, so an exception here also undoes the UPDATE.
                // Whatever it writes to sReturn is replaced by the success message on the next
                // line.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }

            catch (Exception err)
            {
                // The error text is stored before the rollback and the exception is rethrown, so
                // the caller gets both the message and the exception. The true return is never
                // reached.
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }

        #endregion


        #region "新增"
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new key is generated before the transaction opens, so the rollback below
                // does not cover this call.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                // The insert fills HMaker from ClsPub.CurUserName and HMakeDate from the server's
                // getdate(). HDate is written as a short date string with no time, while
                // HBeginDate and HEndDate use the full ToString text and keep their time of day.
                oCn.BeginTran();

                //向数据表中增加数据
                oCn.RunProc("Insert Into Sc_ICMOPauseBillMain   (HBillType,HInterID,HBillNo,HDate,HICMOInterID,HMaker,HMakeDate,HYear,HPeriod,HRemark,HICMOBillNo,HSplitNO,HSourceID,HWorkerID,HWorkerNumber,HBeginDate,HEndDate,HPauseReason,HReasonID,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationInterID,HRelationEntryID,HRelationBillNo)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HICMOInterID.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "',getdate()," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HICMOBillNo) + "','" + SqlText(omodel.HSplitNO) + "'," + omodel.HSourceID.ToString() + "," + omodel.HWorkerID.ToString() + ",'" + SqlText(omodel.HWorkerNumber) + "','" + omodel.HBeginDate.ToString() + "','" + omodel.HEndDate.ToString() + "','" + SqlText(omodel.HPauseReason) + "'," + omodel.HReasonID.ToString() + "," + omodel.HSourceInterID.ToString() + "," + omodel.HSourceEntryID.ToString() + ",'" + SqlText(omodel.HSourceBillNo) + "','" + SqlText(omodel.HSourceBillType) + "'," + omodel.HRelationInterID.ToString() + "," + omodel.HRelationEntryID.ToString() + ",'" + SqlText(omodel.HRelationBillNo) + "') "); ;




                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }

            catch (Exception err)
            {
                // Same handling as in ModifyBill: record the message, undo the insert, rethrow.
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }

        #endregion



        #region "显示"

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // Only the first row returned is used. A key with no matching row returns false
                // with a message instead of throwing.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_ICMOPauseBillMain Where HInterID=" + lngBillKey.ToString() + "", "Sc_ICMOPauseBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }



             
                        // Numeric columns go through ClsPub.isLong and date columns through
                        // ClsPub.isDate. Text columns are converted with ToString and trimmed.
                        omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                        omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                        omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                        omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                        omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                        omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                        omodel.HICMOBillNo = ds.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                        omodel.HSplitNO = ds.Tables[0].Rows[0]["HSplitNO"].ToString().Trim();
                        omodel.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceID"]);
                        omodel.HWorkerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWorkerID"]);
                        omodel.HWorkerNumber = ds.Tables[0].Rows[0]["HWorkerNumber"].ToString().Trim();
                        omodel.HBeginDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HBeginDate"]);
                        omodel.HEndDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HEndDate"]);
                        omodel.HPauseReason = ds.Tables[0].Rows[0]["HPauseReason"].ToString().Trim();
                        omodel.HReasonID = ClsPub.isLong(ds.Tables[0].Rows[0]["HReasonID"]);
                        omodel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                        omodel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                        omodel.HSourceBillNo = ds.Tables[0].Rows[0]["HSourceBillNo"].ToString().Trim();
                        omodel.HSourceBillType = ds.Tables[0].Rows[0]["HSourceBillType"].ToString().Trim();
                        omodel.HRelationInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HRelationInterID"]);
                        omodel.HRelationEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HRelationEntryID"]);
                        omodel.HRelationBillNo = ds.Tables[0].Rows[0]["HRelationBillNo"].ToString().Trim();
                        omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                        // Audit fields, including dates such as HCheckDate and HMakeDate, are kept
                        // as trimmed strings, so a database NULL becomes an empty string here.
                        omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                        omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                        omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                        omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                        omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                        omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                        omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                        omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();

                        omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                        omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                        omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                        omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();




                    
                

                sReturn = "显示单据成功！";
                return true;


            }

            catch (Exception err)
            {
                // No transaction is open in this method, so the error is only recorded in sReturn
                // and rethrown.
                sReturn = err.Message;
                throw err;
            }
        }
        #endregion
    }
}
