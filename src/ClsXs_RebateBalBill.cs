/*
 * Loads one rebate settlement bill from the database into memory. A header row from
 * Xs_RebateBalBillMain goes into omodel, and its detail rows from Xs_RebateBalBillSub go into
 * DetailColl; both are matched on HInterID. The constructor only fills the base-class settings:
 * table keys, report title and bill type codes. ShowBill does the reading through the base-class
 * connection oCn, cast to ClsSqlHelper. Callers must run ShowBill and check its result before
 * using omodel or DetailColl, since both keep whatever the last successful call left in them.
 * Errors are reported through the ref string as well as by rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using Pub_Control;
using Model;

namespace DAL
{
    //返利结算单
    public class ClsXs_RebateBalBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model shared with callers. ShowBill writes into this same instance rather than
        /// replacing it, so any reference a caller holds sees the new values.
        /// </summary>
        public ClsXs_RebateBalBillMain omodel = new ClsXs_RebateBalBillMain();
        /// <summary>
        /// Detail lines in the order the database returns them. ShowBill clears and refills this
        /// list, so it is empty for a bill with no detail rows.
        /// </summary>
        public List<ClsXs_RebateBalBillSub> DetailColl = new List<ClsXs_RebateBalBillSub>();

        public ClsXs_RebateBalBill()
        {
            // Only one detail table is named, and the other three detail slots are left empty.
            // ShowBill spells out its table names directly, so changing these keys does not change
            // what it reads.
            this.MvarItemKeySub = "Xs_RebateBalBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Xs_RebateBalBillMain";
            this.MvarReportTitle = "返利结算单";
            // Bill type and subtype carry the same code.
            this.BillType = "1455";
            this.HBillSubType = "1455";
        }
        ~ClsXs_RebateBalBill()
        {
            // Runs when the object is finalized and only drops the reference to the detail list.
            this.DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                System.Data.DataSet oRs;
                // The key is a long, so the text appended to the query is only digits and an
                // optional sign. The header is taken from the first row of the first table, even
                // if more rows match.
                oRs = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Xs_RebateBalBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_RebateBalBillMain");
                // On a missing bill the method returns false before touching omodel or DetailColl,
                // so they keep the previous bill's data.
                if (oRs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                this.omodel.HYear = ClsPub.isLong(oRs.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(oRs.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(oRs.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(oRs.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(oRs.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() yield an empty string for a database null,
                // because DBNull converts to an empty string.
                this.omodel.HBillNo = oRs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(oRs.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = oRs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackRemark = ClsPub.isStrNull(oRs.Tables[0].Rows[0]["HBackRemark"]);
                this.omodel.HBackDate = oRs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = oRs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = oRs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = oRs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = oRs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = oRs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = oRs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = oRs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = oRs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = oRs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(oRs.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = oRs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = oRs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HMainSourceBillType = ClsPub.isStrNull(oRs.Tables[0].Rows[0]["HMainSourceBillType"]);
                this.omodel.HMainSourceInterID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HMainSourceInterID"]);
                this.omodel.HMainSourceEntryID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HMainSourceEntryID"]);
                this.omodel.HMainSourceBillNo = ClsPub.isStrNull(oRs.Tables[0].Rows[0]["HMainSourceBillNo"]);
                this.omodel.HPrintQty = ClsPub.isLong(oRs.Tables[0].Rows[0]["HPrintQty"]);
                this.omodel.HCusID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCusID"]);
                this.omodel.HType = ClsPub.isStrNull(oRs.Tables[0].Rows[0]["HType"]);
                this.omodel.HDeptID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HEmpID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HManagerID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HManagerID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(oRs.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(oRs.Tables[0].Rows[0]["HInnerBillNo"]);
                this.omodel.HCountYear = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCountYear"]);
                this.omodel.HCountPeriod = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCountPeriod"]);
                this.omodel.HCountQuarter = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCountQuarter"]);

                // Detail rows are queried only once the header exists, and the same DataSet
                // variable is reused for them.
                oRs = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Xs_RebateBalBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_RebateBalBillSub");
                // Clearing first keeps lines from an earlier bill from mixing with this one.
                this.DetailColl.Clear();
                for (int iRow = 0; iRow < oRs.Tables[0].Rows.Count; iRow++)
                {
                    ClsXs_RebateBalBillSub omodelSub = new ClsXs_RebateBalBillSub();
                    // Each column is read by name, so a column missing from the table throws and
                    // ends in the catch block below.
                    omodelSub.HInterID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HInterID"]);
                    omodelSub.HBillNo_bak = ClsPub.isStrNull(oRs.Tables[0].Rows[iRow]["HBillNo_bak"]);
                    omodelSub.HEntryID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = oRs.Tables[0].Rows[iRow]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = oRs.Tables[0].Rows[iRow]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(oRs.Tables[0].Rows[iRow]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(oRs.Tables[0].Rows[iRow]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(oRs.Tables[0].Rows[iRow]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(oRs.Tables[0].Rows[iRow]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(oRs.Tables[0].Rows[iRow]["HEntryCloseDate"]);
                    omodelSub.HRemark = oRs.Tables[0].Rows[iRow]["HRemark"].ToString().Trim();
                    omodelSub.HMaterID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HMaterID"]);
                    omodelSub.HUnitID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HUnitID"]);
                    omodelSub.HQty = ClsPub.isDoule(oRs.Tables[0].Rows[iRow]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(oRs.Tables[0].Rows[iRow]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(oRs.Tables[0].Rows[iRow]["HMoney"]);
                    this.DetailColl.Add(omodelSub);
                }

                // Success is reported even when no detail rows were found.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                // Because sReturn is passed by reference, the caller's variable already holds the
                // message when the exception is rethrown.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }

}
