/*
 * Adds, updates and loads work stoppage bills through their header table, Sc_WorkStopBillMain.
 * Callers fill omodel before calling AddBill or ModifyBill. AddBill creates a new HInterID and
 * inserts the row. ModifyBill writes the editable fields over the row with the given key and then
 * calls DeleteRelation. ShowBill reads the row back into omodel. Each write runs in a transaction
 * on oCn: it is committed on success, and on any exception it is rolled back and the exception
 * rethrown.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;
namespace DAL
{
	public class ClsSc_WorkStopBill:ClsXt_BaseBill
	{
        public ClsSc_WorkStopBillMain omodel = new ClsSc_WorkStopBillMain();
        public System.Collections.Generic.List<ClsSc_WorkStopBillSub> DetailColl = new System.Collections.Generic.List<ClsSc_WorkStopBillSub>();
        public ClsSc_WorkStopBill()
		{
            MvarItemKeySub = "Sc_WorkStopBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_WorkStopBillMain";
            MvarReportTitle = "停工单";
            // BillType is passed to CreateBillID and written into HBillType by AddBill.
            BillType = "3702";
        }

        ~ClsSc_WorkStopBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Null becomes an empty string and each single quote is doubled, so a stop reason such as
        /// it's is stored as 'it''s'; use it only for values inside quotes.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// The row is chosen by lngBillKey, not by omodel.HInterID. HMaker and HMakeDate are not in
        /// the SET list, so the original creation stamp stays.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                oCn.BeginTran();
                oCn.RunProc("UpDate Sc_WorkStopBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HDeptID=" + omodel.HDeptID.ToString() + ",HGroupID=" + omodel.HGroupID.ToString() + ",HSourceID=" + omodel.HSourceID.ToString() + ",HBeginTime='" + omodel.HBeginTime.ToString() + "',HEndTime='" + omodel.HEndTime.ToString() + "',HStopReason='" + SqlText(omodel.HStopReason) + "',HDate='" + omodel.HDate.ToString() + "',HYear='" + omodel.HYear.ToString() + "',HPeriod='" + omodel.HPeriod.ToString() + "',HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(omodel.HUpDater) + "',HUpDateDate='" + SqlText(omodel.HUpDateDate) + "' where HInterID=" + lngBillKey.ToString());

                // This call sits between the update and Commit, so if it throws, the catch rolls
                // the update back.
                DeleteRelation(ref sReturn, lngBillKey);//处理关联项

                // sReturn is set before Commit; if Commit throws, the catch replaces it with the
                // error message.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;


            }
            catch (Exception error)
            {
                sReturn = error.Message;
                oCn.RollBack();
                throw error;
            }

        }

        /// <summary>
        /// The new key is stored in omodel.HInterID before the insert, so after a successful call
        /// the caller can read it there. The key is created before BeginTran.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                //创建单据内码
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
 
                //插入主表
                oCn.BeginTran();
                // HMaker comes from ClsPub.CurUserName and HMakeDate from the database's
                // getdate(), not from omodel. HDate goes through ToShortDateString, so its time of
                // day is dropped, while the begin and end times keep theirs.
                oCn.RunProc("Insert Into Sc_WorkStopBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HRemark,HDeptID,HGroupID,HSourceID,HBeginTime,HEndTime,HStopReason)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "',getdate(),'" + SqlText(omodel.HRemark) + "'," + omodel.HDeptID.ToString() + "," + omodel.HGroupID.ToString() + "," + omodel.HSourceID.ToString() + ",'" + omodel.HBeginTime.ToString() + "','" + omodel.HEndTime.ToString() + "','" + SqlText(omodel.HStopReason) + "') ");
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                oCn.RollBack();
                throw error;
            }
        }

        /// <summary>
        /// Reads only the header row, with the same contract as the other ShowBill methods: false
        /// when the row is missing, and any exception's message put in sReturn before the exception
        /// is rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet ds = oCn.RunProcReturn("Select * from Sc_WorkStopBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_WorkStopBillMain");
                // Checked before any assignment, so a missing bill leaves omodel as it was.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceID"]);
                omodel.HStopReason = ds.Tables[0].Rows[0]["HStopReason"].ToString().Trim();
                // The begin and end times are converted to dates, whereas the audit stamps below
                // stay as trimmed strings.
                omodel.HBeginTime = ClsPub.isDate(ds.Tables[0].Rows[0]["HBeginTime"]);
                omodel.HEndTime = ClsPub.isDate(ds.Tables[0].Rows[0]["HEndTime"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception error)
            {
                sReturn = error.Message;
                throw error;
            }
        }

    }
}
