/*
 * Saves, loads and updates work injury records kept in the single table OF_WorkInjuryBillMain.
 * AddBill gets a new HInterID from ClsPub.CreateBillID and inserts the header. ModifyBill rewrites
 * the header by key, ShowBill reads it back into omodel, and CheckBill_Status sets only its
 * HCampaignStatus column. All SQL is built by string concatenation: text values pass through
 * SqlText, while numbers and dates are written directly. Insert and update run in a transaction on
 * oCn that is rolled back on failure before the exception is rethrown.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using System.Collections.Generic;
using Model;
using System.Data.SqlClient;


namespace DAL
{

    public class ClsOF_WorkInjuryBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model used both as input to AddBill and ModifyBill and as output of ShowBill.
        /// </summary>
        public ClsOF_WorkInjuryBillMain omodel = new Model.ClsOF_WorkInjuryBillMain();
        public List<ClsOF_WorkInjuryBillSub> DetailColl = new List<ClsOF_WorkInjuryBillSub>();

        public ClsOF_WorkInjuryBill(): base()
        {
            MvarItemKeySub = "OF_WorkInjuryBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_WorkInjuryBillMain";

            // MvarItemKeyForWeb names the view h_v_OF_WorkInjuryBillMain rather than the table,
            // and its sub key is left blank.
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_OF_WorkInjuryBillMain";

            MvarReportTitle = "工伤记录单";
            BillType = "7801";
        }
        ~ClsOF_WorkInjuryBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. Null is returned unchanged, and concatenating a null string yields
        /// nothing, so the column receives the empty literal ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Updates every editable header column of the row whose HInterID equals lngBillKey. It
        /// stamps the current user and server time as updater. HBillNo, HBillType, maker and make
        /// date keep their inserted values.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Dates are sent as ToShortDateString text in the current culture's format, which
                // the server must parse. Numeric IDs, year and period are written unquoted.
                oCn.RunProc("UpDate OF_WorkInjuryBillMain set" +
                    "   HDate = '" + omodel.HDate.ToShortDateString() + "',"+
		            "HEmpID=" + omodel.HEmpID.ToString() + "," +
		            "HSex='" + SqlText(omodel.HSex) + "'," +
		            "HIDCard='" + SqlText(omodel.HIDCard) + "'," +
		            "HNation='" + SqlText(omodel.HNation) + "'," +
		            "HInsuranceStatus='" + SqlText(omodel.HInsuranceStatus) + "'," +
		            "HWorkTypeID=" + omodel.HWorkTypeID.ToString() + "," +
		            "HBookNo='" + SqlText(omodel.HBookNo) + "'," +
		            "HInjuryDate = '" + omodel.HInjuryDate.ToShortDateString() + "'," +
		            "HInjuryType='" + SqlText(omodel.HInjuryType) + "'," +
		            "HInjuryLev='" + SqlText(omodel.HInjuryLev) + "'," +
		            "HInjuryReason='" + SqlText(omodel.HInjuryReason) + "'," +
		            "HDiagnose='" + SqlText(omodel.HDiagnose) + "'," +
		            "HConclusion='" + SqlText(omodel.HConclusion) + "'," +
		            "HYear=" + omodel.HYear.ToString() + "," +
		            "HPeriod=" + omodel.HPeriod.ToString() + "," +
		            "HRemark='" + SqlText(omodel.HRemark) + "'," +
		            "HUpDater='" + SqlText(ClsPub.CurUserName) + "'," +
		            "HUpDateDate=getdate()" +
                    " where HInterID=" + lngBillKey.ToString());
                // DeleteRelation runs inside the same transaction as the update, so both are
                // committed or rolled back together. The success text is set only after it
                // returns.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                // Rolling back before rethrowing undoes the update and DeleteRelation's work as
                // one unit.
                oCn.RollBack();
                throw er;
            }
        }

        /// <summary>
        /// Inserts a new header row. The current user becomes HMaker and the server time becomes
        /// HMakeDate. omodel.HInterID is overwritten with the newly allocated ID, so the caller can
        /// read it afterwards.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The ID is obtained before BeginTran, so this call sits outside the transaction
                // that a failed insert rolls back.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // The column list and the value list must stay in the same order. HDate is written
                // as a short date, while HInjuryDate uses the full ToString form, which also
                // carries the time.
                oCn.RunProc("Insert Into OF_WorkInjuryBillMain" +
                    "   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HEmpID,HSex,HIDCard,HNation,HInsuranceStatus,HWorkTypeID,HBookNo,HInjuryDate,HInjuryType,HInjuryLev,HInjuryReason,HDiagnose,HConclusion,HRemark)" +
                    "  values(" +
                    "'" + BillType + "'," +
                    "" + omodel.HInterID + "," +
                    "'" + SqlText(omodel.HBillNo) + "'," +
                    "'" + omodel.HDate.ToShortDateString() + "'," +
                    "" + omodel.HYear + "," +
                    "" + omodel.HPeriod + "," +
                    "'" + SqlText(ClsPub.CurUserName) + "'," +
                    "getdate()," +
                    "" + omodel.HEmpID.ToString() + "," +
                    "'" + SqlText(omodel.HSex) + "'," +
                    "'" + SqlText(omodel.HIDCard) + "'," +
                    "'" + SqlText(omodel.HNation) + "'," +
                    "'" + SqlText(omodel.HInsuranceStatus) + "'," +
                    "" + omodel.HWorkTypeID.ToString() + "," +
                    "'" + SqlText(omodel.HBookNo) + "'," +
                    "'" + omodel.HInjuryDate.ToString() + "'," +
                    "'" + SqlText(omodel.HInjuryType) + "'," +
                    "'" + SqlText(omodel.HInjuryLev) + "'," +
                    "'" + SqlText(omodel.HInjuryReason) + "'," +
                    "'" + SqlText(omodel.HDiagnose) + "'," +
                    "'" + SqlText(omodel.HConclusion) + "'," +
                    "'" + SqlText(omodel.HRemark) + "')");

                sReturn = "新增单据成功！";

                // The commit happens after sReturn is set. A failure here still reaches the catch
                // block, which replaces the message and rolls back.
                oCn.Commit();


                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }

        /// <summary>
        /// Loads only the header row. It returns false with a not-found message when no row has
        /// this key, and DetailColl is not touched.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsDetail = oCn.RunProcReturn("Select * from OF_WorkInjuryBillMain Where HInterID=" + lngBillKey.ToString(), "OF_WorkInjuryBillMain");
                if (dsDetail.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HBillNo"]);
                // Both dates go through ClsPub.isDate rather than Convert.ToDateTime.
                omodel.HDate = ClsPub.isDate(dsDetail.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HPeriod"]);
                omodel.HEmpID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSex = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HSex"]);
                omodel.HIDCard = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HIDCard"]);
                omodel.HNation = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HNation"]);
                omodel.HInsuranceStatus = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HInsuranceStatus"]);
                omodel.HWorkTypeID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HWorkTypeID"]);
                omodel.HBookNo = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HBookNo"]);
                omodel.HInjuryDate = ClsPub.isDate(dsDetail.Tables[0].Rows[0]["HInjuryDate"]);
                omodel.HInjuryType = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HInjuryType"]);
                omodel.HInjuryLev = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HInjuryLev"]);
                omodel.HInjuryReason = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HInjuryReason"]);
                omodel.HDiagnose = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HDiagnose"]);
                omodel.HConclusion = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HConclusion"]);
                omodel.HRemark = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HRemark"]);

                // Audit fields are stored as trimmed strings, and a NULL column becomes an empty
                // string.
                omodel.HMaker = dsDetail.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsDetail.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsDetail.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsDetail.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dsDetail.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsDetail.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsDetail.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsDetail.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dsDetail.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsDetail.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dsDetail.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsDetail.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                throw er;
            }
        }

        /// <summary>
        /// Writes HStatus into HCampaignStatus for the bill with this key, without opening a
        /// transaction. The method clears sReturn and returns true whenever the statement runs
        /// without an exception, because it does not check how many rows changed.
        /// </summary>
        public bool CheckBill_Status(long lngBillKey, string HStatus, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update OF_WorkInjuryBillMain set" +
              " HCampaignStatus='" + SqlText(HStatus) + "' " +
              " Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception er)
            {
                // On failure the message goes to sReturn and the exception is rethrown, with no
                // rollback since no transaction was begun.
                sReturn = er.Message;
                throw er;
            }
        }

    }

}
