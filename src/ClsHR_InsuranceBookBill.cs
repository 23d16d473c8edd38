/*
 * Loads one insurance registration bill into memory. The constructor names the main and detail
 * tables and sets the bill type code. ShowBill fills omodel from the main-table row whose HInterID
 * equals the key, then rebuilds DetailColl from the detail rows that share that HInterID. Both
 * fields are instance state that callers read after ShowBill returns true, and each successful
 * call overwrites the previous bill's data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;


namespace DAL
{
    /// <summary>
    /// 保险登记单
    /// </summary>
    public class ClsHR_InsuranceBookBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill most recently loaded by ShowBill; the same object is overwritten
        /// field by field on each successful load rather than replaced.
        /// </summary>
        public Model.ClsHR_InsuranceBookBillMain omodel = new Model.ClsHR_InsuranceBookBillMain();
        /// <summary>
        /// Detail lines of the loaded bill in ascending HEntryID order; ShowBill rebuilds this list
        /// in place.
        /// </summary>
        public List<Model.ClsHR_InsuranceBookBillSub> DetailColl = new List<Model.ClsHR_InsuranceBookBillSub>();

        public ClsHR_InsuranceBookBill()
            : base()
        {
            // The main and detail keys match the table names queried in ShowBill, and only one
            // detail table key is set. This class assigns no ForWeb view names, so those keep
            // whatever value the base constructor leaves.
            MvarItemKeySub = "HR_InsuranceBookBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "HR_InsuranceBookBillMain";
            MvarReportTitle = "保险登记";
            // BillType and HBillSubType are given the same code.
            this.BillType = "2320";
            this.HBillSubType = "2320";
        }

        ~ClsHR_InsuranceBookBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a not-found message when no main row exists and true after a full
        /// load. On any database or conversion error, sReturn receives the error text and the
        /// exception is rethrown, so the caller gets both the message in its ref variable and the
        /// exception.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet MasterDataSet = oCn.RunProcReturn("Select * from HR_InsuranceBookBillMain Where HInterID=" + lngBillKey.ToString(), "HR_InsuranceBookBillMain");
                if (MasterDataSet.Tables[0].Rows.Count == 0)
                {
                    // The return happens before any assignment, so omodel and DetailColl still
                    // hold the previously loaded bill, if there was one.
                    sReturn = "单据未找到！"; return false;
                }

                // Only the first row is read, because HInterID is expected to identify a single
                // main row.
                omodel.HYear = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(MasterDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = MasterDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(MasterDataSet.Tables[0].Rows[0]["HBillStatus"]);

                omodel.HCheckItemNowID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckFlowID"]);

                // Audit and close fields stay as trimmed strings, and a database NULL becomes an
                // empty string through DBNull.ToString(). HDate, by contrast, goes through
                // ClsPub.isDate.
                omodel.HRemark = MasterDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = MasterDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MasterDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MasterDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MasterDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = MasterDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MasterDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MasterDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MasterDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = MasterDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MasterDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(MasterDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = MasterDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MasterDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HEmpID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HEmpID"]);




                DataSet DetailDataSet = oCn.RunProcReturn("Select * from HR_InsuranceBookBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "HR_InsuranceBookBillSub");
               
                // The list is cleared only after the main row is found, so a not-found result
                // leaves it untouched. Without the clear, repeated loads would append lines.
                DetailColl.Clear();
                // A bill with no detail rows still succeeds and leaves DetailColl empty. Rows with
                // HEntryID 3, 1, 2 in the table become DetailColl[0], [1], [2] holding entries 1,
                // 2, 3, because the query sorts by HEntryID.
                for (int i = 0; i < DetailDataSet.Tables[0].Rows.Count; i++)
                {
                    Model.ClsHR_InsuranceBookBillSub omodelDetail = new Model.ClsHR_InsuranceBookBillSub();
                    omodelDetail.HInterID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = DetailDataSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = DetailDataSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(DetailDataSet.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(DetailDataSet.Tables[0].Rows[i]["HRelationMoney"]); ;
                    omodelDetail.HCloseMan = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(DetailDataSet.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(DetailDataSet.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = DetailDataSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // These are the insurance-specific line fields; the book, begin and end dates
                    // are kept as strings.
                    omodelDetail.HInsuranceID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[i]["HInsuranceID"]);
                    omodelDetail.HBookNo = DetailDataSet.Tables[0].Rows[i]["HBookNo"].ToString().Trim();
                    omodelDetail.HBookDate = DetailDataSet.Tables[0].Rows[i]["HBookDate"].ToString().Trim();
                    omodelDetail.HBeginDate = DetailDataSet.Tables[0].Rows[i]["HBeginDate"].ToString().Trim();
                    omodelDetail.HEndDate = DetailDataSet.Tables[0].Rows[i]["HEndDate"].ToString().Trim();




                    DetailColl.Add(omodelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception er)
            {
                // If the failure happens inside the loop, DetailColl keeps the lines that were
                // added before it.
                sReturn = er.Message;
                throw er;
            }
        }
    }
}
