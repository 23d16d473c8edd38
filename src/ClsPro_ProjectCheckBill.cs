/*
 * Moves the header of a project acceptance bill between omodel and table Pro_ProjectCheckBillMain.
 * The caller fills omodel before AddBill or ModifyBill, and ShowBill fills omodel from the stored
 * row. Both writes run inside a transaction on the inherited oCn and commit on success. On failure
 * they put the error text in sReturn, roll back and rethrow. Strings pass through SqlText, numbers
 * are spliced unquoted through ToString(), and dates are quoted in the current culture's short
 * date form. BillType "4720" is both the HBillType column value and the key passed to
 * ClsPub.CreateBillID.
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
    public class ClsPro_ProjectCheckBill : DBUtility.ClsXt_BaseBill
    {
        public Model.ClsPro_ProjectCheckBillMain omodel = new Model.ClsPro_ProjectCheckBillMain();
        public List<Model.ClsPro_ProjectCheckBillSub> DetailColl = new List<Model.ClsPro_ProjectCheckBillSub>();
        public ClsPro_ProjectCheckBill()
        {
            // Detail table name for the base class; the three further detail slots are left blank.
            MvarItemKeySub = "Pro_ProjectCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            // Header table name for the base class; the SQL in this class names the table directly
            // instead.
            MvarItemKey = "Pro_ProjectCheckBillMain";
            MvarReportTitle = "项目验收单";

            BillType = "4720";
        }
        ~ClsPro_ProjectCheckBill()
        {
            DetailColl = null;
        }
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // HBillNo, HBillType, HMaker, HMakeDate, HExplanation and HInnerBillNo are left as
                // stored. HUpDater and HUpDateDate come from omodel, not the server clock, so the
                // caller must set them before calling.
                oCn.RunProc("UpDate Pro_ProjectCheckBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "',HProjectNo = '" + SqlText(omodel.HProjectNo) + "',HProjectName = '" + SqlText(omodel.HProjectName) + "',HDeptID =" + omodel.HDeptID.ToString() + ",HDeptNumber ='" + SqlText(omodel.HDeptNumber) + "',HManagerID =" + omodel.HManagerID.ToString() + ",HManagerNumber ='" + SqlText(omodel.HManagerNumber) + "',HArtManagerID =" + omodel.HArtManagerID.ToString() + ",HArtManagerNumber ='" + SqlText(omodel.HArtManagerNumber) + "',HPlanBeginDate = '" + omodel.HPlanBeginDate.ToShortDateString() + "',HPlanEndDate = '" + omodel.HPlanEndDate.ToShortDateString() + "',HProjectMoney =" + omodel.HProjectMoney.ToString() + ",HBeginDate = '" + omodel.HBeginDate.ToShortDateString() + "',HEndDate = '" + omodel.HEndDate.ToShortDateString() + "',HRelMoney =" + omodel.HRelMoney.ToString() + ",HResult = '" + SqlText(omodel.HResult) + "',HRemark='" + SqlText(omodel.HRemark) + "',HYear=" + omodel.HYear.ToString() + ",HPeriod=" + omodel.HPeriod.ToString() + ",HUpDater='" + SqlText(omodel.HUpDater) + "',HUpDateDate='" + SqlText(omodel.HUpDateDate) + "' where HInterID=" + lngBillKey.ToString());
                // DeleteRelation runs after the header update and before Commit, inside the try,
                // so an exception from it also rolls back the update. Whatever it writes to
                // sReturn is replaced by the success message.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The exception text goes out through sReturn before the rethrow, so a caller that
                // catches can still show it.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new ID is fetched before the transaction opens, so the fetch is outside what
                // a rollback undoes. It stays in omodel.HInterID for the caller to read after
                // success.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // Twenty-six columns and values, kept in the same order. HMaker is the current
                // user and HMakeDate the server time from getdate(). A quote in HBillNo such as
                // A'1 is sent as 'A''1'.
                oCn.RunProc("Insert Into Pro_ProjectCheckBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HProjectNo,HProjectName,HDeptID,HDeptNumber,HManagerID,HManagerNumber,HArtManagerID,HArtManagerNumber,HPlanBeginDate,HPlanEndDate,HProjectMoney,HBeginDate,HEndDate,HRelMoney,HResult,HExplanation,HInnerBillNo,HRemark)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "',getdate(),'" + SqlText(omodel.HProjectNo) + "','" + SqlText(omodel.HProjectName) + "'," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HDeptNumber) + "'," + omodel.HManagerID.ToString() + ",'" + SqlText(omodel.HManagerNumber) + "'," + omodel.HArtManagerID.ToString() + ",'" + SqlText(omodel.HArtManagerNumber) + "','" + omodel.HPlanBeginDate.ToShortDateString() + "','" + omodel.HPlanEndDate.ToShortDateString() + "'," + omodel.HProjectMoney.ToString() + ",'" + omodel.HBeginDate.ToShortDateString() + "','" + omodel.HEndDate.ToShortDateString() + "'," + omodel.HRelMoney.ToString() + ",'" + SqlText(omodel.HResult) + "','" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "','" + SqlText(omodel.HRemark) + "') ");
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
                DataSet oDataSet = oCn.RunProcReturn("Select * from Pro_ProjectCheckBillMain Where HInterID=" + lngBillKey.ToString(), "Pro_ProjectCheckBillMain");
                // No row for the key returns false with a message instead of throwing, and omodel
                // is left untouched.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is copied. The ClsPub helpers convert the typed columns: isLong for
                // IDs, year and period, isDoule for money and isDate for dates. HExplanation and
                // HInnerBillNo are not read, so omodel keeps its previous values for them.
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HRemark"]);
                omodel.HProjectNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HProjectNo"]);
                omodel.HProjectName = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HProjectName"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HManagerNumber = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HManagerNumber"]);
                omodel.HArtManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HArtManagerID"]);
                omodel.HArtManagerNumber = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HArtManagerNumber"]);
                omodel.HPlanBeginDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HProjectMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HProjectMoney"]);
                omodel.HBeginDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HEndDate"]);
                omodel.HRelMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HRelMoney"]);
                omodel.HResult = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HResult"]);
                // Audit columns are copied as trimmed text; DBNull.ToString() gives an empty
                // string, so an unset checker or date reads as "".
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
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Null yields ""; any other value is turned to text and its single quotes doubled, e.g.
        /// 5'A becomes 5''A.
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
