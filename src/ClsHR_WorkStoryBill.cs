/*
 * Loads one work-history bill by its internal ID into a header model and a list of detail rows.
 * The constructor sets the inherited table names, web view names, report title and type codes.
 * ShowBill reads the main-table row into omodel and the detail-table rows, sorted by entry ID,
 * into DetailColl. Both objects are public and are refilled on each call, so a caller reads them
 * after ShowBill returns true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using Pub_Class;

 
namespace DAL
{
    /// <summary>
    /// Inherits the connection oCn and the Mvar and BillType members from DBUtility.ClsXt_BaseBill,
    /// and overrides ShowBill.
    /// </summary>
    public class ClsHR_WorkStoryBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill shown. ShowBill overwrites its fields in place rather than
        /// replacing the object, so a caller holding this reference sees the new values.
        /// </summary>
        public ClsHR_WorkStoryBillMain omodel = new Model.ClsHR_WorkStoryBillMain();
        /// <summary>
        /// Detail rows of the last bill shown, in HEntryID order. The list is emptied and refilled
        /// only when the header lookup succeeds.
        /// </summary>
        public List<ClsHR_WorkStoryBillSub> DetailColl = new List<Model.ClsHR_WorkStoryBillSub>();
       
        public ClsHR_WorkStoryBill()
        {
            // Web-facing view names for the header and the detail; the second to fourth sub keys
            // are left empty.
            MvarItemKeyForWeb = "h_v_HR_WorkStoryBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_HR_WorkStoryBillSub_ForWeb";
            MvarItemKeySub = "HR_WorkStoryBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "HR_WorkStoryBillMain";
            MvarReportTitle = "工作经历";
            // The bill type and the subtype carry the same code for this bill.
            BillType = "2322";
            HBillSubType = "2322";
        }
        ~ClsHR_WorkStoryBill()
        {
            // Drops the list reference when the object is finalized.
            DetailColl = null; 
        }
        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods;
                // lngBillKey is a long, so the value joined into the WHERE clause can only be
                // digits with an optional minus sign.
                ods = oCn.RunProcReturn("Select * from HR_WorkStoryBillMain Where HInterID=" + lngBillKey.ToString(), "HR_WorkStoryBillMain");
                // When no header is found, the method returns false with the not-found message
                // before DetailColl is touched, so the list still holds whatever the previous call
                // left in it.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //显示表头
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                // ToString on a DBNull column gives an empty string, so these text fields end up
                // empty rather than null when the column has no value.
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // HEmpID is the one header value read here beyond the common bill columns above.
                omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
 
                DataSet ods1;
                // The SQL sorts the rows by HEntryID, so the order of DetailColl follows entry
                // order without sorting in code.
                ods1 = oCn.RunProcReturn("Select * from HR_WorkStoryBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "HR_WorkStoryBillSub");
                // The list is cleared only after the header is found, so a successful call never
                // mixes rows from two bills.
                DetailColl.Clear();
                for (int i = 0; i < ods1.Tables[0].Rows.Count; i++)
                {
                    // A new model is created for each row, so each list entry is a separate
                    // object.
                    ClsHR_WorkStoryBillSub mod = new ClsHR_WorkStoryBillSub();
                    mod.HInterID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HInterID"]);
                    mod.HEntryID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HEntryID"]);
                    mod.HSourceInterID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HSourceInterID"]);
                    mod.HSourceEntryID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HSourceEntryID"]);
                    mod.HSourceBillType = ods1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    mod.HSourceBillNo = ods1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    mod.HRelationQty = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HRelationQty"]);
                    mod.HRelationMoney = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HRelationMoney"]);
                    mod.HCloseMan = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HCloseMan"]);
                    mod.HCloseType = ClsPub.isBool(ods1.Tables[0].Rows[i]["HCloseType"]);
                    mod.HEntryCloseDate = ClsPub.isDate(ods1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    mod.HRemark = ods1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    //HR_WorkStoryBillSub
                    mod.HBDate = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HBDate"]);
                    mod.HEDate = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HEDate"]);
                    mod.HDeptName = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HDeptName"]);
                    mod.HPostName = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HPostName"]);
                    mod.HCompType = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HCompType"]);
                    mod.HCompName = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HCompName"]);
                    mod.HWorkNote = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HWorkNote"]);
                    mod.HMainNote = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HMainNote"]);
                    mod.HLeaveReason = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HLeaveReason"]);
                    DetailColl.Add(mod);
                }
                // Success is reported only after every detail row has been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored in sReturn before the exception is rethrown, so a caller
                // that catches it can still read the text. Any fields already copied stay in
                // omodel.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }  
}
