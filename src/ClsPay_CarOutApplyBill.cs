/*
 * Reads one bill header by HInterID from Pay_CarOutApplyBillMain into omodel. The constructor
 * first sets the table keys, report title and bill type codes on the base bill class, which
 * ShowBill relies on only through oCn. ShowBill here queries the main table alone, so this class
 * never adds rows to DetailColl. Any exception has its message copied to sReturn and is then
 * rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;

using System.Data.SqlClient;

namespace DAL
{
    #region  == MainTitle ==

    /// <summary>
    /// Derives from ClsXt_BaseBill, which supplies oCn and the key and title fields the constructor
    /// sets.
    /// </summary>
    public class ClsPay_CarOutApplyBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model, overwritten field by field on each successful ShowBill call.
        /// </summary>
        public Model.ClsPay_CarOutApplyBillMain omodel = new Model.ClsPay_CarOutApplyBillMain();
        public List<Model.ClsPay_CarOutApplyBillSub> DetailColl = new List<Model.ClsPay_CarOutApplyBillSub>();

        public ClsPay_CarOutApplyBill()
        {
            // Names of the main table and detail table. The three extra sub keys are left as empty
            // strings.
            this.MvarItemKeySub = "Pay_CarOutApplyBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Pay_CarOutApplyBillMain";

            //报表中的标题
            this.MvarReportTitle = "出车申请表";
            this.BillType = "2237";
            this.HBillSubType = "2237";


        }

        /// <summary>
        /// Finalizer that clears the list reference when the garbage collector finalizes the
        /// object.
        /// </summary>
        ~ClsPay_CarOutApplyBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false when no header row matches HInterID. Otherwise fills omodel from the first
        /// row and returns true.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The key becomes part of the SQL text. For example, key 42 gives "Select * from
                // Pay_CarOutApplyBillMain Where HInterID=42".
                string mySql = "Select * from Pay_CarOutApplyBillMain Where HInterID=" + (lngBillKey).ToString();
                DataSet dataSetBill = (DataSet)oCn.RunProcReturn(mySql, "Pay_CarOutApplyBillMain");
                // A missing bill returns before any field is written, so omodel keeps the values
                // of the last bill read.
                if (dataSetBill.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //************************************TitleHead begin
                omodel.HYear = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HYear"]);
                // Helper-converted columns get typed values. Columns read with ToString().Trim()
                // become an empty string when DBNull.
                omodel.HPeriod = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dataSetBill.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(dataSetBill.Tables[0].Rows[0]["HBillStatus"]);

                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dataSetBill.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = dataSetBill.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dataSetBill.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dataSetBill.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dataSetBill.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dataSetBill.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dataSetBill.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dataSetBill.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dataSetBill.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dataSetBill.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dataSetBill.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(dataSetBill.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dataSetBill.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dataSetBill.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Employee and department are each stored as both an ID and a number. Both are
                // read as they are, and nothing here checks that they match.
                omodel.HEmpID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HAddress = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HAddress"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HInnerBillNo"]);
                // Out time and back time are read as dates from separate columns. HUseTimes is
                // read as stored, not computed from the difference between them.
                omodel.HOutTime = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HOutTime"]);
                omodel.HBackTime = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HBackTime"]);
                omodel.HUseTimes = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HUseTimes"]);
                // The out, use and back marks are read as integer values straight from their
                // columns.
                omodel.HOutMark = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HOutMark"]);
                omodel.HUseMark = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HUseMark"]);
                omodel.HBackMark = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HBackMark"]);
                //************************************TitleHead end

                sReturn = "显示单据成功！";
                // Returning true here means only the header was loaded.
                return true;
            }
            catch (Exception ex)
            {
                // The ref parameter receives the message before the rethrow, so it reaches a
                // caller that catches the exception.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }

    #endregion

}
