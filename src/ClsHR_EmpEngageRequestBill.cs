/*
 * Loads one request bill from the database and passes a bill key to a stored procedure. The
 * constructor sets the table keys, report title and bill type codes that the base bill class works
 * with. ShowBill reads the header row for a given HInterID into omodel, then reads the detail
 * rows, ordered by HEntryID, into DetailColl, replacing what they held before. InPutBill does not
 * depend on ShowBill: it needs only the key and does not touch the loaded models. Both methods
 * write a message into sReturn and rethrow any exception after recording its text there.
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
    /// Builds on DBUtility.ClsXt_BaseBill, whose oCn object runs every query here. Callers read the
    /// loaded bill from the public omodel and DetailColl fields after ShowBill returns true.
    /// </summary>
    public class ClsHR_EmpEngageRequestBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model, created once per instance. ShowBill overwrites its fields in place instead
        /// of replacing the object, so a reference a caller already holds sees the new values.
        /// </summary>
        public Model.ClsHR_EmpEngageRequestBillMain omodel = new Model.ClsHR_EmpEngageRequestBillMain();
        /// <summary>
        /// Detail rows in HEntryID order. ShowBill clears and refills this list on each read that
        /// reaches the detail query.
        /// </summary>
        public List<Model.ClsHR_EmpEngageRequestBillSub> DetailColl = new List<Model.ClsHR_EmpEngageRequestBillSub>();

        public ClsHR_EmpEngageRequestBill()
        {
            // Names of the detail table and main table. The three extra sub keys are set to empty
            // strings, which matches the single detail table this class reads.
            this.MvarItemKeySub = "HR_EmpEngageRequestBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "HR_EmpEngageRequestBillMain";

            //报表中的标题
            this.MvarReportTitle = "入职申请";
            // Bill type and subtype are given the same code.
            this.BillType = "2301";
            this.HBillSubType = "2301";


        }

        /// <summary>
        /// Finalizer that drops the reference to the detail list. It runs only when the garbage
        /// collector finalizes the object, so it has no part in loading or saving.
        /// </summary>
        ~ClsHR_EmpEngageRequestBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false with a not-found message when no header row matches. Returns true after
        /// the header and details are loaded. The header is filled before the detail query runs, so
        /// if the detail query fails, omodel already holds the new bill while DetailColl still
        /// holds the old rows.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is formatted straight into the SQL text. For example, key 1005 gives
                // "...Where HInterID=1005", and a negative key such as -3 gives "HInterID=-3".
                string mySql = "Select * from HR_EmpEngageRequestBillMain Where HInterID=" + (lngBillKey).ToString();
                DataSet dataSetBill = (DataSet)oCn.RunProcReturn(mySql, "HR_EmpEngageRequestBillMain");
                // On no match the method returns before writing to omodel, so the model keeps the
                // values from any earlier read.
                if (dataSetBill.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //************************************TitleHead begin
                omodel.HYear = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HYear"]);
                // Only the first returned row is read. Columns passed through the ClsPub helpers
                // are converted to typed values. Columns read with ToString().Trim() lose
                // surrounding spaces and become an empty string when the value is DBNull.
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
                // Back, check, make, update, close and delete dates are kept as trimmed strings,
                // not converted to dates like HDate.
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
                omodel.HName = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HName"]);
                omodel.HSex = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HSex"]);
                omodel.HMarr = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HMarr"]);
                omodel.HBirthday = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HBirthday"]);
                // HAge is read as stored. It is not derived from HBirthday, so the two can
                // disagree if the table holds inconsistent values.
                omodel.HAge = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HAge"]);
                omodel.HBlighty = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HBlighty"]);
                omodel.HNation = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HNation"]);
                omodel.HBlightyType = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HBlightyType"]);
                omodel.HGovStatus = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HGovStatus"]);
                omodel.HBloodType = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HBloodType"]);
                omodel.HStature = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HStature"]);
                omodel.HAvoird = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HAvoird"]);
                omodel.HKnowLev = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HKnowLev"]);
                omodel.HProTitleID = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HProTitleID"]);
                omodel.HWantPay = Pub_Class.ClsPub.isDoule(dataSetBill.Tables[0].Rows[0]["HWantPay"]);
                omodel.HGradSchool = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HGradSchool"]);
                omodel.HGradDate = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HGradDate"]);
                omodel.HEngLev = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HEngLev"]);
                omodel.HCompLev = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HCompLev"]);
                omodel.HSpec = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HSpec"]);
                omodel.HEmail = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HEmail"]);
                omodel.HNowAdd = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HNowAdd"]);
                omodel.HHomeAdd = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HHomeAdd"]);
                omodel.HIDCard = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HIDCard"]);
                omodel.HPostalCode = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HPostalCode"]);
                omodel.HLinkPhone = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HOldCompany = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HOldCompany"]);
                // Insurance status is converted to a boolean. Its date and number are read
                // separately and are not checked against it.
                omodel.HInsuranceStatus = Pub_Class.ClsPub.isBool(dataSetBill.Tables[0].Rows[0]["HInsuranceStatus"]);
                omodel.HInsuranceDate = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HInsuranceDate"]);
                omodel.HInsuranceNo = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HInsuranceNo"]);
                omodel.HContractBDate = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HContractBDate"]);
                // Contract start, length in years and end date are each read as stored. Nothing
                // here computes the end date from the start date and the year count.
                omodel.HContractYear = Pub_Class.ClsPub.isLong(dataSetBill.Tables[0].Rows[0]["HContractYear"]);
                omodel.HContractEDate = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HContractEDate"]);
                omodel.HJobCardEDate = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HJobCardEDate"]);
                omodel.HJobCardNo = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HJobCardNo"]);
                omodel.HCheckCardEDate = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HCheckCardEDate"]);
                omodel.HStayCardEDate = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HStayCardEDate"]);
                omodel.HHealthCardEDate = Pub_Class.ClsPub.isDate(dataSetBill.Tables[0].Rows[0]["HHealthCardEDate"]);
                omodel.HArchivesNo = Pub_Class.ClsPub.isStrNull(dataSetBill.Tables[0].Rows[0]["HArchivesNo"]);
                //************************************TitleHead end

                //******************************** Detail begin
                mySql = "Select * from HR_EmpEngageRequestBillSub Where HInterID=" + (lngBillKey).ToString() + " order by HEntryID ";
                // The query orders rows by HEntryID, so list index order follows entry order. For
                // example, entries 3, 1, 2 in the table end up as 1, 2, 3 in DetailColl.
                DataSet dataSetDetail = (DataSet)oCn.RunProcReturn(mySql, "HR_EmpEngageRequestBillSub");
                // The list is cleared only after the detail query returns, so a failed query
                // leaves the previous rows in place. Zero matching rows leaves an empty list while
                // the method still returns true.
                DetailColl.Clear();
                for (int I = 0; I < dataSetDetail.Tables[0].Rows.Count; I++)
                {
                    // Inside the loop this local omodel hides the header field of the same name.
                    // Every assignment below goes to the new row object, and the header model is
                    // not touched.
                    Model.ClsHR_EmpEngageRequestBillSub omodel = new Model.ClsHR_EmpEngageRequestBillSub();
                    omodel.HInterID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HInterID"]);
                    omodel.HEntryID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HEntryID"]);
                    //*组织子表数据
                    omodel.HSourceInterID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HSourceInterID"]);
                    // Source bill links and relation amounts are copied per row. The bill type and
                    // number of the source are trimmed strings rather than helper-converted
                    // values.
                    omodel.HSourceEntryID = Pub_Class.ClsPub.isLong(dataSetDetail.Tables[0].Rows[I]["HSourceEntryID"]);
                    omodel.HSourceBillType = dataSetDetail.Tables[0].Rows[I]["HSourceBillType"].ToString().Trim();
                    omodel.HSourceBillNo = dataSetDetail.Tables[0].Rows[I]["HSourceBillNo"].ToString().Trim();
                    omodel.HRelationQty = Pub_Class.ClsPub.isDoule(dataSetDetail.Tables[0].Rows[I]["HRelationQty"]);
                    omodel.HRelationMoney = Pub_Class.ClsPub.isDoule(dataSetDetail.Tables[0].Rows[I]["HRelationMoney"]);
                    omodel.HCloseMan = Pub_Class.ClsPub.isStrNull(dataSetDetail.Tables[0].Rows[I]["HCloseMan"]);
                    omodel.HCloseType = Pub_Class.ClsPub.isBool(dataSetDetail.Tables[0].Rows[I]["HCloseType"]);
                    omodel.HEntryCloseDate = Pub_Class.ClsPub.isDate(dataSetDetail.Tables[0].Rows[I]["HEntryCloseDate"]);
                    omodel.HRemark = dataSetDetail.Tables[0].Rows[I]["HRemark"].ToString().Trim();

                    // Each row gets its own new object, so entries in the list never share state.
                    this.DetailColl.Add(omodel);
                }

                // The success message is set only after both header and details are loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is written to the ref parameter before rethrowing, so a caller that
                // catches the exception can still read it from its sReturn variable.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Not an override, and independent of ShowBill. It can run without any bill being loaded
        /// into omodel or DetailColl.
        /// </summary>
        public bool InPutBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                // Runs the stored procedure with the key as its only argument, for example "exec
                // h_p_Gy_Employee_Add 1005". No result is read back, so a true return means only
                // that no exception was raised.
                oCn.RunProc("exec h_p_Gy_Employee_Add "+(lngBillKey).ToString());

                // On success sReturn is cleared to an empty string instead of receiving a message.
                sReturn = ""; return true;
            }
            catch (Exception ex)
            {
                // As in ShowBill, the message is kept in sReturn before the exception propagates
                // to the caller.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }




    #endregion

}
