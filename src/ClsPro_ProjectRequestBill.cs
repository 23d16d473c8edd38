/*
 * Stores and loads the header of a project request bill in table Pro_ProjectRequestBillMain
 * through omodel. AddBill allocates an ID and inserts a row. ModifyBill rewrites the editable
 * columns of the row with the given HInterID, and ShowBill copies a stored row back into omodel.
 * Both writes open a transaction on the inherited oCn, run their SQL, set sReturn and commit. On
 * an exception sReturn takes the message, the transaction rolls back and the exception is
 * rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsPro_ProjectRequestBill : DBUtility.ClsXt_BaseBill
    {
        public Model.ClsPro_ProjectRequestBillMain omodel = new Model.ClsPro_ProjectRequestBillMain();
        public List<Model.ClsPro_ProjectRequestBillSub> DetailColl = new List<Model.ClsPro_ProjectRequestBillSub>();
        public ClsPro_ProjectRequestBill()
        {
            // Detail table name handed to the base class; slots two to four stay empty.
            MvarItemKeySub = "Pro_ProjectRequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            // Header table name and report title for the base class; the SQL below still names the
            // table literally.
            MvarItemKey = "Pro_ProjectRequestBillMain";
            MvarReportTitle = "立项申请单";

            // Bill type code sent to CreateBillID and written to HBillType on insert.
            BillType = "4701";
        }
        ~ClsPro_ProjectRequestBill()
        {
            DetailColl = null;
        }
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Updates every column AddBill writes except HBillType, HBillNo, HMaker, HMakeDate
                // and HInnerBillNo; unlike the insert it also sets HUpDater and HUpDateDate from
                // omodel, so those must be filled first. Dates are quoted in the current culture's
                // short form. A key with no row updates nothing and raises no error here.
                oCn.RunProc("UpDate Pro_ProjectRequestBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "',HProjectNo = '" + SqlText(omodel.HProjectNo) + "',HProjectName = '" + SqlText(omodel.HProjectName) + "',HProjectMoney =" + omodel.HProjectMoney.ToString() + ",HDeptID =" + omodel.HDeptID.ToString() + ",HDeptNumber ='" + SqlText(omodel.HDeptNumber) + "',HPlanBeginDate = '" + omodel.HPlanBeginDate.ToShortDateString() + "',HPlanEndDate = '" + omodel.HPlanEndDate.ToShortDateString() + "',HEmpID =" + omodel.HEmpID.ToString() + ",HEmpNumber ='" + SqlText(omodel.HEmpNumber) + "',HManagerID =" + omodel.HManagerID.ToString() + ",HManagerNumber ='" + SqlText(omodel.HManagerNumber) + "',HArtManagerID =" + omodel.HArtManagerID.ToString() + ",HArtManagerNumber ='" + SqlText(omodel.HArtManagerNumber) + "',HExplanation = '" + SqlText(omodel.HExplanation) + "',HAnalyse = '" + SqlText(omodel.HAnalyse) + "',HKeyAolve = '" + SqlText(omodel.HKeyAolve) + "',HPlanResult = '" + SqlText(omodel.HPlanResult) + "',HAdvice = '" + SqlText(omodel.HAdvice) + "',HFileQty = " + omodel.HFileQty.ToString() + ",HRemark='" + SqlText(omodel.HRemark) + "',HYear=" + omodel.HYear.ToString() + ",HPeriod=" + omodel.HPeriod.ToString() + ",HUpDater='" + SqlText(omodel.HUpDater) + "',HUpDateDate='" + SqlText(omodel.HUpDateDate) + "' where HInterID=" + lngBillKey.ToString());
                // Called inside the try, so an exception from it rolls back the header update as
                // well; its sReturn text is overwritten next.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // CreateBillID runs before the transaction opens and reports status through the
                // shared ClsPub.sExeReturnInfo; the new key is kept in omodel.HInterID for the
                // insert and for the caller.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // Twenty-nine columns from HBillType to HRemark; the value list must keep the same
                // order. HMaker comes from ClsPub.CurUserName and HMakeDate from getdate() on the
                // server. Numbers go in unquoted through ToString().
                oCn.RunProc("Insert Into Pro_ProjectRequestBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HProjectNo,HProjectName,HProjectMoney,HDeptID,HDeptNumber,HManagerID,HManagerNumber,HArtManagerID,HArtManagerNumber,HPlanBeginDate,HPlanEndDate,HEmpID,HEmpNumber,HExplanation,HAnalyse,HKeyAolve,HPlanResult,HAdvice,HFileQty,HInnerBillNo,HRemark)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "',getdate(),'" + SqlText(omodel.HProjectNo) + "','" + SqlText(omodel.HProjectName) + "'," + omodel.HProjectMoney.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HDeptNumber) + "'," + omodel.HManagerID.ToString() + ",'" + SqlText(omodel.HManagerNumber) + "'," + omodel.HArtManagerID.ToString() + ",'" + SqlText(omodel.HArtManagerNumber) + "','" + omodel.HPlanBeginDate.ToShortDateString() + "','" + omodel.HPlanEndDate.ToShortDateString() + "'," + omodel.HEmpID.ToString() + ",'" + SqlText(omodel.HEmpNumber) + "','" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HAnalyse) + "','" + SqlText(omodel.HKeyAolve) + "','" + SqlText(omodel.HPlanResult) + "','" + SqlText(omodel.HAdvice) + "'," + omodel.HFileQty.ToString() + ",'" + SqlText(omodel.HInnerBillNo) + "','" + SqlText(omodel.HRemark) + "') ");
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet = oCn.RunProcReturn("Select * from Pro_ProjectRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Pro_ProjectRequestBillMain");
                // A missing bill returns false with "单据未找到！" and leaves omodel as it was.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Row 0 is copied through the ClsPub converters: isLong for IDs, year, period and
                // HFileQty, isDoule for HProjectMoney, isDate for the dates. HInnerBillNo is not
                // read back, so omodel keeps its previous value.
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HRemark"]);
                omodel.HProjectNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HProjectNo"]);
                omodel.HProjectName = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HProjectName"]);
                omodel.HProjectMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HProjectMoney"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HManagerNumber = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HManagerNumber"]);
                omodel.HArtManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HArtManagerID"]);
                omodel.HArtManagerNumber = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HArtManagerNumber"]);
                omodel.HPlanBeginDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HAnalyse = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HAnalyse"]);
                omodel.HKeyAolve = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HKeyAolve"]);
                omodel.HPlanResult = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HPlanResult"]);
                omodel.HAdvice = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HAdvice"]);
                omodel.HFileQty = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HFileQty"]);
                // Audit fields are kept as trimmed text rather than dates; a NULL column gives an
                // empty string because DBNull.ToString() returns "".
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is handed back through sReturn before the rethrow, so a caller that
                // catches can still show it.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Accepts any object: null becomes "", anything else is converted with ToString() and has
        /// each single quote doubled, e.g. R'D becomes R''D.
        /// </summary>
        private static string SqlText(object value)
        {
            if (value == null)
            {
                return "";
            }
            return value.ToString().Replace("'", "''");
        }
    }

}
