/*
 * Saves, edits and loads the header of one work-log bill in Crm_WorkNoteBillMain, building each
 * SQL statement as text and running it through the inherited oCn helper. AddBill and ModifyBill
 * read every value from the public omodel field, so a caller fills omodel first; ShowBill works
 * the other way and fills omodel from the stored row. Writes run between BeginTran and Commit, and
 * any exception rolls back, puts its message in sReturn and is thrown again, so callers see
 * failure as an exception rather than a false result.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using System.Data;
using Model;
using System.Windows.Forms;
namespace DAL
{
    public class ClsCrm_WorkNoteBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Shared header state: ShowBill writes it, AddBill and ModifyBill read it, and AddBill
        /// also stores the new HInterID in it.
        /// </summary>
        public ClsCrm_WorkNoteBillMain omodel = new ClsCrm_WorkNoteBillMain();
        public List<ClsCrm_WorkNoteBillSub> DetailColl = new List<ClsCrm_WorkNoteBillSub>();
        public ClsCrm_WorkNoteBill()
        {
            MvarItemKeySub = "Crm_WorkNoteBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3="";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_WorkNoteBillMain";
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_WorkNoteBillMain";
            MvarReportTitle = "工作日志";
            // Written into HBillType on insert and passed to ClsPub.CreateBillID when AddBill
            // takes a new key.
            BillType = "4008";
        }
        ~ClsCrm_WorkNoteBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null comes back as null, and string concatenation then adds
        /// nothing, giving an empty literal.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // The UPDATE and DeleteRelation share one transaction, so neither is kept unless both
            // succeed. HDate goes in through ToShortDateString, which drops the time of day and
            // follows the current culture. HBillNo, HMaker, HExplanation, HInnerBillNo and the two
            // source ids are not in the SET list, so a modify leaves them as inserted.
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();

                ((ClsSqlHelper)oCn).RunProc("UpDate Crm_WorkNoteBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "',HConText = '" + SqlText(omodel.HConText) + "',HCusID = " + omodel.HCusID.ToString() + ",HCusNumber = '" + SqlText(omodel.HCusNumber) + "',HLinkManID = " + omodel.HLinkManID.ToString() + ",HWorkType ='" + SqlText(omodel.HWorkType) + "',HWorkStatus ='" + SqlText(omodel.HWorkStatus) + "',HAddr = '" + SqlText(omodel.HAddr) + "',HFareMoney = " + omodel.HFareMoney.ToString() + ",HBeginTime = '" + SqlText(omodel.HBeginTime.ToString()) + "',HEndTime = '" + SqlText(omodel.HEndTime.ToString()) + "',HProblem = '" + SqlText(omodel.HProblem) + "',HResolvent = '" + SqlText(omodel.HResolvent) + "',HNote = '" + SqlText(omodel.HNote) + "',HYear=" + omodel.HYear.ToString() + ",HPeriod=" + omodel.HPeriod.ToString() + ",HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(ClsPub.CurUserName) + "',HUpDateDate=getdate() where HInterID=" + lngBillKey.ToString());
 
                // Runs after the UPDATE and before Commit; any message it puts in sReturn is
                // overwritten by the success text on the next line.
                DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (System.Exception R)
            {
                sReturn = R.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw R;
            }
        }
        public override bool AddBill(ref string sReturn)
        {
            // The insert takes HBillType from BillType and HMakeDate from the server clock through
            // getdate(); the updater, check, close and delete columns are not listed, so they get
            // whatever the table gives unlisted columns.
            try
            {
                // Any message from CreateBillID lands in the shared ClsPub.sExeReturnInfo, not in
                // sReturn.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                // An empty or blank maker is replaced by the logged-in user name; a maker the
                // caller set is kept.
                if (omodel.HMaker.Trim() == "") { omodel.HMaker = ClsPub.CurUserName; }
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("Insert Into Crm_WorkNoteBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HConText,HCusID,HCusNumber,HLinkManID,HWorkType,HWorkStatus,HAddr,HFareMoney,HBeginTime,HEndTime,HProblem,HResolvent,HNote,HExplanation,HInnerBillNo,HRemark,HSourceInterID,HSourceEntryID)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HMaker) + "',getdate(),'" + SqlText(omodel.HConText) + "'," + omodel.HCusID.ToString() + ",'" + SqlText(omodel.HCusNumber) + "'," + omodel.HLinkManID.ToString() + ",'" + SqlText(omodel.HWorkType) + "','" + SqlText(omodel.HWorkStatus) + "','" + SqlText(omodel.HAddr) + "'," + omodel.HFareMoney.ToString() + ",'" + SqlText(omodel.HBeginTime.ToString()) + "','" + SqlText(omodel.HEndTime.ToString()) + "','" + SqlText(omodel.HProblem) + "','" + SqlText(omodel.HResolvent) + "','" + SqlText(omodel.HNote) + "','" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "','" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HSourceInterID) + "','" + SqlText(omodel.HSourceEntryID) + "') ");
 
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;

            }
            catch (System.Exception R)
            {
                sReturn = R.Message;
                ((ClsSqlHelper)oCn).RollBack();

                throw R;
            }
        }
        /// <summary>
        /// Looks the row up by HInterID; with no match it returns false and omodel keeps its
        /// earlier values. No transaction is opened here, so the catch only records the message and
        /// rethrows.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsSelect = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Crm_WorkNoteBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_WorkNoteBillMain");


                if (dsSelect.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                omodel.HInterID = ClsPub.isLong(dsSelect.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(dsSelect.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dsSelect.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsSelect.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HRemark"]);
                omodel.HConText = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HConText"]);
                omodel.HCusID = ClsPub.isLong(dsSelect.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HLinkManID = ClsPub.isLong(dsSelect.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HWorkType = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HWorkType"]);
                omodel.HWorkStatus = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HWorkStatus"]);
                omodel.HAddr = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HAddr"]);
                omodel.HFareMoney = ClsPub.isDoule(dsSelect.Tables[0].Rows[0]["HFareMoney"]);
                // The date and the time of day are both kept, in a form that reads the same in
                // every culture, so ModifyBill writes the saved time of day back.
                omodel.HBeginTime = ClsPub.isDate(dsSelect.Tables[0].Rows[0]["HBeginTime"]).ToString("yyyy-MM-dd'T'HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                omodel.HEndTime = ClsPub.isDate(dsSelect.Tables[0].Rows[0]["HEndTime"]).ToString("yyyy-MM-dd'T'HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                omodel.HProblem = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HProblem"]);
                omodel.HResolvent = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HResolvent"]);
                omodel.HNote = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HNote"]);
                omodel.HSourceInterID = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HSourceEntryID"]);

                // These columns are turned to text with ToString, so a NULL becomes an empty
                // string and a date becomes text in the current culture's format.
                omodel.HMaker = dsSelect.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsSelect.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsSelect.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsSelect.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dsSelect.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsSelect.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsSelect.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsSelect.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dsSelect.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsSelect.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dsSelect.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsSelect.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception R)
            {
                sReturn = R.Message;
                throw R;
            }
        }
    }
}
