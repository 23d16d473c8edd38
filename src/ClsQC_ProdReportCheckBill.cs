/*
 * Loads one finished-product inspection report by its internal ID into an in-memory header model
 * plus an ordered list of detail lines, and records the current user as checker on that report.
 * The class inherits its connection object and table-name fields from ClsXt_BaseBill, and the
 * constructor fills those names in. ShowBill overwrites the shared omodel and DetailColl fields,
 * so a form reads them only after a call that returned true. CheckBill touches only the database
 * and does not refresh omodel, so callers that display the checker must call ShowBill again
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Pub_Class;
using System.Windows.Forms;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Bill class for the QC_ProdReportBillMain / QC_ProdReportBillSub table pair. It keeps the
    /// last loaded bill in its public fields between calls.
    /// </summary>
    public class ClsQC_ProdReportCheckBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the most recently shown bill. The instance is created once and reused, so each
        /// ShowBill overwrites its properties in place rather than replacing the object.
        /// </summary>
        public Model.ClsQC_ProdReportBillMain omodel = new Model.ClsQC_ProdReportBillMain();
        /// <summary>
        /// Detail lines of the last shown bill, in HEntryID order. ShowBill clears and refills this
        /// list, so any reference a caller holds to it sees the new contents.
        /// </summary>
        public List<Model.ClsQC_ProdReportBillSub> DetailColl = new List<Model.ClsQC_ProdReportBillSub>();

        /// <summary>
        /// Sets the inherited table keys, the report title and the bill type codes. CheckBill
        /// builds its UPDATE from MvarItemKey, so this table name must match the header table that
        /// ShowBill reads. The three extra sub-table keys are blank because this bill has only one
        /// detail table.
        /// </summary>
        public ClsQC_ProdReportCheckBill()
        {
            MvarItemKeySub = "QC_ProdReportBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "QC_ProdReportBillMain";
            MvarReportTitle = "成品报告";
            BillType = "7508";
            HBillSubType = "7508";
        }

        /// <summary>
        /// Runs at garbage collection and only drops the reference to the detail list.
        /// </summary>
        ~ClsQC_ProdReportCheckBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Reads the header row, then the detail rows, for lngBillKey. It returns false with a
        /// message only when no header row exists. On a database or conversion error it sets
        /// sReturn to the exception text and rethrows, so the caller gets both the message and the
        /// exception.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so its ToString yields only digits and a possible minus sign.
                // This is what goes into the WHERE clause.
                DataSet ods_Bill = oCn.RunProcReturn("Select * from QC_ProdReportBillMain Where HInterID=" + lngBillKey.ToString(), "QC_ProdReportBillMain");
                // With no matching header, the method returns before touching omodel or
                // DetailColl. Both then still hold whatever the previous successful call loaded.
                if (ods_Bill.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 is read. HInterID is treated as the single-row key of the header
                // table.
                omodel.HInterID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ods_Bill.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ods_Bill.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods_Bill.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods_Bill.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ods_Bill.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit dates are copied as trimmed text rather than converted to DateTime, so an
                // empty column gives an empty string here.
                omodel.HMakeDate = ods_Bill.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods_Bill.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods_Bill.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods_Bill.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods_Bill.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods_Bill.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods_Bill.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods_Bill.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods_Bill.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods_Bill.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods_Bill.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSourceID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HSourceID"]);
                omodel.HICMOInterID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HICMOBillNo"]);
                // The four quantity columns go through isLong, so the model holds them as whole
                // numbers. Detail quantities below use isDoule instead.
                omodel.HInStockQty = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HInStockQty"]);
                omodel.HCheckQty = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HCheckQty"]);
                omodel.HRightQty = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HRightQty"]);
                omodel.HBadQty = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HBadQty"]);
                omodel.HMaterID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HMaterID"]);
                omodel.HFirstCheckEmp = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HFirstCheckEmp"]);
                omodel.HCheckerResult = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HCheckerResult"]);
                omodel.HBarCode = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HBarCode"]);
                omodel.HCusID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HCusID"]);
                omodel.HSortBillNo = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HSortBillNo"]);
                omodel.HContrctBatchNo = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HContrctBatchNo"]);
                omodel.HProdAreaID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HProdAreaID"]);
                omodel.HProdTypeID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HProdTypeID"]);
                omodel.HRoutingInterID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HRoutingInterID"]);
                omodel.HDrawingDireID = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HDrawingDireID"]);
                omodel.HPackTypeID = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HPackTypeID"]);
                omodel.HProdWorkNo = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HProdWorkNo"]);
                omodel.HConstituent = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HConstituent"]);
                omodel.HStoveBatchNo = ClsPub.isStrNull(ods_Bill.Tables[0].Rows[0]["HStoveBatchNo"]);
                // The HHave* columns are each read as a long, one per column name. Nothing here
                // combines them or checks them against each other.
                omodel.HHaveC = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveC"]);
                omodel.HHaveSi = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveSi"]);
                omodel.HHaveMn = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveMn"]);
                omodel.HHaveP = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveP"]);
                omodel.HHaveS = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveS"]);
                omodel.HHaveCr = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveCr"]);
                omodel.HHaveNi = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveNi"]);
                omodel.HHaveCu = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveCu"]);
                omodel.HHaveMo = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveMo"]);
                omodel.HHaveB = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveB"]);
                omodel.HHaveV = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveV"]);
                omodel.HHaveAi = ClsPub.isLong(ods_Bill.Tables[0].Rows[0]["HHaveAi"]);

                // The detail rows share the header's HInterID. ORDER BY HEntryID fixes the order
                // of DetailColl, so the first row in the list has the lowest entry ID.
                DataSet ods_Detail = oCn.RunProcReturn("Select * from QC_ProdReportBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "QC_ProdReportBillSub");
                // Clearing first keeps a second call from appending to the lines of the previous
                // bill. A header that has zero detail rows leaves the list empty.
                DetailColl.Clear();
                for (int i = 0; i < ods_Detail.Tables[0].Rows.Count; i++)
                {
                    // A new sub-model is made per row so that each list entry is a separate
                    // object.
                    Model.ClsQC_ProdReportBillSub otmpModel = new Model.ClsQC_ProdReportBillSub();
                    otmpModel.HInterID = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HInterID"]);
                    otmpModel.HBillNo_bak = ClsPub.isStrNull(ods_Detail.Tables[0].Rows[i]["HBillNo_bak"]);
                    otmpModel.HEntryID = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HEntryID"]);
                    otmpModel.HCloseMan = ClsPub.isStrNull(ods_Detail.Tables[0].Rows[i]["HCloseMan"]);
                    otmpModel.HEntryCloseDate = ClsPub.isDate(ods_Detail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    // HCloseType is read as a bool on each line. HCloseMan and HEntryCloseDate
                    // carry the matching per-line closing details.
                    otmpModel.HCloseType = ClsPub.isBool(ods_Detail.Tables[0].Rows[i]["HCloseType"]);
                    otmpModel.HRemark = ods_Detail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    otmpModel.HSourceInterID = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HSourceInterID"]);
                    otmpModel.HSourceEntryID = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HSourceEntryID"]);
                    otmpModel.HSourceBillType = ods_Detail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    otmpModel.HSourceBillNo = ods_Detail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    otmpModel.HRelationQty = ClsPub.isDoule(ods_Detail.Tables[0].Rows[i]["HRelationQty"]);
                    otmpModel.HRelationMoney = ClsPub.isDoule(ods_Detail.Tables[0].Rows[i]["HRelationMoney"]);
                    otmpModel.HQCCheckClassID = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HQCCheckClassID"]);
                    otmpModel.HQCCheckItemID = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HQCCheckItemID"]);
                    otmpModel.HQCStd = ClsPub.isStrNull(ods_Detail.Tables[0].Rows[i]["HQCStd"]);
                    otmpModel.HQCRelValue = ClsPub.isStrNull(ods_Detail.Tables[0].Rows[i]["HQCRelValue"]);
                    otmpModel.HResult = ClsPub.isStrNull(ods_Detail.Tables[0].Rows[i]["HResult"]);
                    // The per-line inspector is stored as an ID (long) and the inspection time as
                    // a date.
                    otmpModel.HProcCheckEmp = ClsPub.isLong(ods_Detail.Tables[0].Rows[i]["HProcCheckEmp"]);
                    otmpModel.HProcCheckTime = ClsPub.isDate(ods_Detail.Tables[0].Rows[i]["HProcCheckTime"]);
                    DetailColl.Add(otmpModel);
                }
                // The success message is set only after both tables have been read and every line
                // added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is captured before rethrowing, so a caller that catches the
                // exception can still show sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }
        //审核  
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            // Records the checker by writing a name and server date to the header row. It does not
            // check the bill's status or whether the row exists, and an UPDATE that matches no row
            // still returns true.
            try
            {
                // The user name is inlined into a quoted SQL literal, so each single quote is
                // doubled. For example, O'Neil becomes O''Neil and the literal stays closed. A
                // null user name becomes an empty string.
                string sCheckName = (ClsPub.CurUserName ?? "").Replace("'", "''");
                // The check date comes from the server rather than the local clock, and is used as
                // text in the statement.
                string scheckDate = ClsPub.GetServerDate(-1);
                // Uses the table name from the constructor. HInterID is the same key that ShowBill
                // uses to load the header.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + sCheckName + "',HCheckDate='" + scheckDate + "' Where HInterID=" + lngBillKey.ToString());
                // An empty sReturn signals success. ShowBill, by contrast, sets a message on
                // success.
                sReturn = "";
                return true;
            }
            catch(Exception ex)
            {
                // As in ShowBill, the text is kept in sReturn and the exception still propagates
                // to the caller.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
