/*
 * Loads one meeting notice bill for display. ShowBill reads the header row from
 * OA_MeetNotifyBillMain by HInterID into omodel, then reads its detail rows from
 * OA_MeetNotifyBillSub in HEntryID order into DetailColl. The constructor fixes these table names
 * and the bill type 4508 on the base bill. Outcomes are reported through sReturn: a not-found
 * message with false, a success message with true, or the exception text just before the exception
 * is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsOA_MeetNotifyBill : ClsXt_BaseBill
    {
        /// <summary>
        /// The same header object is reused across ShowBill calls and its fields are overwritten in
        /// place, so a caller holding this reference sees the newly loaded values.
        /// </summary>
        public ClsOA_MeetNotifyBillMain omodel = new ClsOA_MeetNotifyBillMain();
        /// <summary>
        /// Detail lines of the last bill shown; refilled by each ShowBill that finds the header.
        /// </summary>
        public List<ClsOA_MeetNotifyBillSub> DetailColl = new List<ClsOA_MeetNotifyBillSub>();
        #region 构造函数
        public ClsOA_MeetNotifyBill()
        {
            // Only the first detail table name is set; the other three are left blank.
            MvarItemKeySub = "OA_MeetNotifyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "OA_MeetNotifyBillMain";
            MvarReportTitle = "会议通知";
            BillType = "4508";
            HBillSubType = "4508";
        }
        /// <summary>
        /// The finalizer only drops the list reference.
        /// </summary>
        ~ClsOA_MeetNotifyBill()
        {
            DetailColl = null;
        }
        #endregion
        #region 显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so it goes into the SQL as a bare number with no quoting.
                DataSet ds = oCn.RunProcReturn("Select * from OA_MeetNotifyBillMain Where HInterID=" + lngBillKey.ToString(), "OA_MeetNotifyBillMain");
                // Returning here happens before any field is touched, so omodel and DetailColl
                // keep the previous bill's data.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Typed columns go through the ClsPub converters, while the audit fields below
                // (dates and names of back, check, make, update, close, delete) are kept as
                // trimmed text from ToString, so a database null becomes an empty string.
                this.omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = Pub_Class.ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HBeginDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HBeginDate"]);
                this.omodel.HEndDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HEndDate"]);
                this.omodel.HManager = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HManager"]);
                this.omodel.HNoteMan = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HNoteMan"]);
                this.omodel.HDeptID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HSendMan = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HSendMan"]);
                // The header HReceiveMan is read as text, whereas the detail column of the same
                // name is read as a long.
                this.omodel.HReceiveMan = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HReceiveMan"]);
                this.omodel.HAddr = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddr"]);
                this.omodel.HSummary = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSummary"]);
                this.omodel.HContext = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HContext"]);
                this.omodel.HDescription = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDescription"]);
                // Details are sorted by HEntryID so list order matches entry order; a bill with no
                // detail rows still succeeds with an empty list.
                DataSet ds1 = oCn.RunProcReturn("Select * from OA_MeetNotifyBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OA_MeetNotifyBillSub");
                // Clearing only after the header is found keeps the old details when the bill is
                // missing.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    // This local omodel hides the field inside the loop; the header stays
                    // reachable only as this.omodel.
                    ClsOA_MeetNotifyBillSub omodel = new ClsOA_MeetNotifyBillSub();
                    omodel.HInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    omodel.HEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    omodel.HSourceInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel.HSourceEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodel.HRelationQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    omodel.HRelationMoney = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel.HCloseMan = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    omodel.HCloseType = Pub_Class.ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    omodel.HEntryCloseDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HReceiveMan = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HReceiveMan"]);
                    // Each detail line carries its own receiver and read flag.
                    omodel.HReadFlag = Pub_Class.ClsPub.isBool(ds1.Tables[0].Rows[i]["HReadFlag"]);
                    this.DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // sReturn is a ref parameter, so the caller's variable already holds the error
                // text when the exception reaches it.
                sReturn = er.Message;
                throw er;
            }
        }
        #endregion
    }
}
