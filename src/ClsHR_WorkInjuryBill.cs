/*
 * Loads one bill from the HR_WorkInjuryBill tables, made of a header row and its detail rows, into
 * the public omodel and DetailColl fields. The constructor registers the main and sub table names,
 * web view names, report title and bill type code with the base class. ShowBill first reads the
 * header by HInterID and stops with false if none exists. Otherwise it replaces the detail list
 * with the sub rows in HEntryID order. The header layout matches the other bill classes in this
 * set, and only the detail columns differ.
 */
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using DBUtility;
using System.Data;
namespace DAL
{
    public class ClsHR_WorkInjuryBill : ClsXt_BaseBill
    {
        #region Add Variables for Class
        /// <summary>
        /// Reused header object: ShowBill overwrites only the properties it maps, and others keep
        /// earlier values.
        /// </summary>
        public ClsHR_WorkInjuryBillMain omodel = new ClsHR_WorkInjuryBillMain();
        /// <summary>
        /// Holds the detail lines of the last successfully shown bill.
        /// </summary>
        public List<ClsHR_WorkInjuryBillSub> DetailColl = new List<ClsHR_WorkInjuryBillSub>();
        #endregion
        #region Constructor and Destructor
        public ClsHR_WorkInjuryBill()
        {
            // The ShowBill queries hard-code the same table names set here, so both must change
            // together.
            MvarItemKeyForWeb = "h_v_HR_WorkInjuryBillMain_ForWeb"; MvarItemKeySubForWeb = "h_v_HR_WorkInjuryBillSub_ForWeb";
            MvarItemKeySub = "HR_WorkInjuryBillSub"; MvarItemKeySub2 = ""; MvarItemKeySub3 = ""; MvarItemKeySub4 = ""; MvarItemKey = "HR_WorkInjuryBillMain"; MvarReportTitle = "工作记录";
            // The type and sub-type share one code.
            BillType = "2321"; HBillSubType = "2321";
        }
        /// <summary>
        /// Finalizer that drops the detail list reference when the object is collected.
        /// </summary>
        ~ClsHR_WorkInjuryBill()
        {
            DetailColl = null;
        }
        #endregion
        #region AllianceOverride
        #region Public function
        /// <summary>
        /// Success requires a header row; an empty detail result still returns true, with
        /// DetailColl left empty.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Formats the key into the query, e.g. 77 gives "...Where HInterID=77". Rows
                // beyond the first are ignored.
                DataSet ds = oCn.RunProcReturn("Select * from HR_WorkInjuryBillMain Where HInterID=" + lngBillKey.ToString(), "HR_WorkInjuryBillMain");
                // On this early return neither omodel nor DetailColl is touched, so they still
                // describe the previous bill.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                // HDate is converted with isDate, whereas the back, check, make, update, close and
                // delete dates below are copied as trimmed text.
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType is a flag read through isBool; the close date and man beside it stay
                // strings.
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                
                // Ordering by HEntryID keeps DetailColl positions aligned with entry numbers.
                DataSet dsSub = oCn.RunProcReturn("Select * from HR_WorkInjuryBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "HR_WorkInjuryBillSub");
                // Clearing here, after the header loaded, means a failed lookup never empties the
                // list.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    ClsHR_WorkInjuryBillSub oitem = new ClsHR_WorkInjuryBillSub();
                    oitem.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                    oitem.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                    oitem.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    oitem.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oitem.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oitem.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oitem.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"]);
                    oitem.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"]);

                    oitem.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCloseMan"]);
                    oitem.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i]["HCloseType"]);
                    // HEntryCloseDate is the one detail date converted with isDate. HInjuryDate
                    // below is kept as a string, so comparing or sorting it is textual: "2024-1-9"
                    // sorts after "2024-10-1".
                    oitem.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oitem.HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Every injury-specific column is read through isStrNull, so none of them is
                    // parsed or validated here.
                    oitem.HCompName = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCompName"]);
                    oitem.HBookNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HBookNo"]);
                    oitem.HInjuryDate = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HInjuryDate"]);
                    oitem.HInjuryPart = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HInjuryPart"]);
                    oitem.HInjuryType = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HInjuryType"]);
                    oitem.HInjuryLev = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HInjuryLev"]);
                    oitem.HInjuryReason = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HInjuryReason"]);
                    oitem.HDiagnose = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HDiagnose"]);
                    oitem.HConclusion = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HConclusion"]);
                    oitem.HSafeLearn = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSafeLearn"]);

                    // Rows are appended in query order, so the list follows HEntryID.
                    DetailColl.Add(oitem);

                }
                
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The error text is written to the ref parameter before rethrowing, so the caller
                // sees it even when it catches the exception.
                sReturn = e.Message;
                throw e;
            }
        }
        #endregion
        #endregion
    }
}
