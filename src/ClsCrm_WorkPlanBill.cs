/*
 * Saves, edits and loads the header of one work-plan bill in Crm_WorkPlanBillMain, building each
 * SQL statement as text and running it through the inherited oCn helper. The caller fills the
 * public omodel field before AddBill or ModifyBill, and ShowBill refills it from the stored row.
 * Writes sit between BeginTran and Commit; any exception rolls back, leaves its message in sReturn
 * and is thrown again.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using System.Data;
using Model;
namespace DAL
{
    public class ClsCrm_WorkPlanBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Shared header state: ShowBill writes it, AddBill and ModifyBill read it, and AddBill
        /// stores the new HInterID in it.
        /// </summary>
        public ClsCrm_WorkPlanBillMain omodel = new ClsCrm_WorkPlanBillMain();
        public List<ClsCrm_WorkPlanBillSub> DetailColl = new List<ClsCrm_WorkPlanBillSub>();
        public ClsCrm_WorkPlanBill()
        {
            MvarItemKeySub = "Crm_WorkPlanBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3="";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_WorkPlanBillMain";
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_WorkPlanBillMain";
            MvarReportTitle = "工作计划";
            // Written into HBillType on insert and passed to ClsPub.CreateBillID when AddBill
            // takes a new key.
            BillType = "4007";
        }
        ~ClsCrm_WorkPlanBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; a null comes back as null and concatenates as an empty literal.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // The UPDATE and DeleteRelation commit or roll back together. HBeginDate and HEndDate
            // are strings in omodel and are written as given, while HDate goes in through
            // ToShortDateString without its time of day. HBillNo, HMaker, HExplanation,
            // HInnerBillNo and the source ids are left as inserted.
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();

                ((ClsSqlHelper)oCn).RunProc("UpDate Crm_WorkPlanBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "',HConText = '" + SqlText(omodel.HConText) + "',HCusID = " + omodel.HCusID.ToString() + ",HCusNumber = '" + SqlText(omodel.HCusNumber) + "',HLinkManID = " + omodel.HLinkManID.ToString() + ",HBeginDate = '" + SqlText(omodel.HBeginDate) + "',HEndDate = '" + SqlText(omodel.HEndDate) + "',HLev ='" + SqlText(omodel.HLev) + "',HWorkType = '" + SqlText(omodel.HWorkType) + "',HWorkStatus = '" + SqlText(omodel.HWorkStatus) + "',HAddr = '" + SqlText(omodel.HAddr) + "',HYear=" + omodel.HYear.ToString() + ",HPeriod=" + omodel.HPeriod.ToString() + ",HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(ClsPub.CurUserName) + "',HUpDateDate=getdate() where HInterID=" + lngBillKey.ToString());
 
                // Runs before Commit, so a throw here also undoes the UPDATE; its sReturn message
                // is replaced by the success text below.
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
            // The insert takes HBillType from BillType and HMakeDate from the server's getdate();
            // columns it does not list get whatever the table gives them.
            try
            {
                // Any message from CreateBillID goes to the shared ClsPub.sExeReturnInfo rather
                // than sReturn.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                // A blank maker becomes the logged-in user name; one set by the caller is kept.
                if (omodel.HMaker.Trim() == "") { omodel.HMaker = ClsPub.CurUserName; }
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("Insert Into Crm_WorkPlanBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HConText,HCusID,HCusNumber,HLinkManID,HBeginDate,HEndDate,HLev,HWorkType,HWorkStatus,HAddr,HExplanation,HInnerBillNo,HRemark,HSourceInterID,HSourceEntryID)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HMaker) + "',getdate(),'" + SqlText(omodel.HConText) + "'," + omodel.HCusID.ToString() + ",'" + SqlText(omodel.HCusNumber) + "'," + omodel.HLinkManID.ToString() + ",'" + SqlText(omodel.HBeginDate) + "','" + SqlText(omodel.HEndDate) + "','" + SqlText(omodel.HLev) + "','" + SqlText(omodel.HWorkType) + "','" + SqlText(omodel.HWorkStatus) + "','" + SqlText(omodel.HAddr) + "','" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "','" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HSourceInterID) + "','" + SqlText(omodel.HSourceEntryID) + "') ");
 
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
        /// Looks the row up by HInterID; with no match it returns false and leaves omodel as it
        /// was. No transaction is opened, so the catch only records and rethrows.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsSelect = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Crm_WorkPlanBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_WorkPlanBillMain");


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
                // Plan dates come back through ToShortDateString, so the time of day is dropped
                // and the text follows the current culture; a later ModifyBill writes that text
                // back unchanged.
                omodel.HBeginDate = ClsPub.isDate(dsSelect.Tables[0].Rows[0]["HBeginDate"]).ToShortDateString();
                omodel.HEndDate = ClsPub.isDate(dsSelect.Tables[0].Rows[0]["HEndDate"]).ToShortDateString();
                omodel.HLev = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HLev"]);
                omodel.HWorkType = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HWorkType"]);
                omodel.HWorkStatus = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HWorkStatus"]);
                omodel.HAddr = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HAddr"]);
                omodel.HSourceInterID = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isStrNull(dsSelect.Tables[0].Rows[0]["HSourceEntryID"]);

                // ToString turns a NULL column into an empty string and a date into
                // current-culture text.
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
