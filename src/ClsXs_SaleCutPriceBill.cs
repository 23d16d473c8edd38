/*
 * Loads a sales promotion price-cut application bill and records who checked it. ShowBill reads
 * the header from Xs_SaleCutPriceBillMain into omodel and the lines from Xs_SaleCutPriceBillSub
 * into DetailColl, both matched on HInterID, using the base-class connection oCn cast to
 * ClsSqlHelper. CheckBill writes the current user name and a server date into the table named by
 * MvarItemKey, which the constructor sets to that same main table. The two methods share no state
 * beyond the constructor's settings, so CheckBill can run without ShowBill, and it does not
 * refresh omodel. Both report errors through the ref string and by rethrowing.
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
    //销售部促销降价申请单
    public class ClsXs_SaleCutPriceBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model filled in place by ShowBill. It is left unchanged when the bill is not
        /// found.
        /// </summary>
        public ClsXs_SaleCutPriceBillMain omodel = new ClsXs_SaleCutPriceBillMain();
        /// <summary>
        /// Price-cut lines in database order. ShowBill clears and refills this list on each
        /// successful lookup.
        /// </summary>
        public List<ClsXs_SaleCutPriceBillSub> DetailColl = new List<ClsXs_SaleCutPriceBillSub>();
        public ClsXs_SaleCutPriceBill()
        {
            // Web view names are set here in addition to the table keys. ShowBill itself reads the
            // tables directly and never these views.
            this.MvarItemKeyForWeb = "h_v_Xs_SaleCutPriceBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_Xs_SaleCutPriceBillSub_ForWeb";
            this.MvarItemKeySub = "Xs_SaleCutPriceBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            // CheckBill builds its update from this key, so it must name the table that holds
            // HChecker and HCheckDate.
            this.MvarItemKey = "Xs_SaleCutPriceBillMain";
            this.MvarReportTitle = "促销降价申请单";
            // Bill type and subtype carry the same code.
            this.BillType = "1453";
            this.HBillSubType = "1453";
        }
        ~ClsXs_SaleCutPriceBill()
        {
            // Runs at finalization and only drops the reference to the detail list.
            this.DetailColl = null;

        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                System.Data.DataSet oRs;
                // A long key appends only digits and an optional sign to the query. Only the first
                // returned row is used as the header.
                oRs = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Xs_SaleCutPriceBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_SaleCutPriceBillMain");
                // Returning here leaves omodel and DetailColl holding the previous bill.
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
                this.omodel.HBillNo = oRs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(oRs.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = oRs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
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
                this.omodel.HCusID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCusID"]);
                this.omodel.HCusTypeID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HCusTypeID"]);
                this.omodel.HDeptID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HEmpID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HEmpID"]);
                // The model property is spelled HMangerID while the column is HManagerID, so
                // renaming either side means changing this line too.
                this.omodel.HMangerID = ClsPub.isLong(oRs.Tables[0].Rows[0]["HManagerID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(oRs.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(oRs.Tables[0].Rows[0]["HInnerBillNo"]);

                // Lines are read only after the header is found.
                oRs = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Xs_SaleCutPriceBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_SaleCutPriceBillSub");
                // Clearing first keeps lines from an earlier bill out of this one.
                this.DetailColl.Clear();
                for (int iRow = 0; iRow < oRs.Tables[0].Rows.Count; iRow++)
                {
                    ClsXs_SaleCutPriceBillSub omodelSub = new ClsXs_SaleCutPriceBillSub();
                    omodelSub.HInterID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HInterID"]);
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
                    // Each line carries its own customer and customer type in addition to the
                    // header's. Every column is read by name, so a missing column throws into the
                    // catch block.
                    omodelSub.HCusID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HCusID"]);
                    omodelSub.HCusTypeID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HCusTypeID"]);
                    omodelSub.HMaterID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HMaterID"]);
                    omodelSub.HUnitID = ClsPub.isLong(oRs.Tables[0].Rows[iRow]["HUnitID"]);
                    // Old price, new price and the begin and end dates are copied as stored, and
                    // nothing here checks how they relate.
                    omodelSub.HOldPrice = ClsPub.isDoule(oRs.Tables[0].Rows[iRow]["HOldPrice"]);
                    omodelSub.HNewPrice = ClsPub.isDoule(oRs.Tables[0].Rows[iRow]["HNewPrice"]);
                    omodelSub.HBeginDate = ClsPub.isDate(oRs.Tables[0].Rows[iRow]["HBeginDate"]);
                    omodelSub.HEndDate = ClsPub.isDate(oRs.Tables[0].Rows[iRow]["HEndDate"]);
                    omodelSub.HReason = ClsPub.isStrNull(oRs.Tables[0].Rows[iRow]["HReason"]);
                    this.DetailColl.Add(omodelSub);
                }

                // Success is reported even for a bill with no lines.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                // sReturn is passed by reference, so the caller's variable holds the message
                // before the exception is rethrown.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Stamps the bill as checked by setting HChecker and HCheckDate. Success is reported
        /// whenever the update runs without an exception, whether or not a row matched the key.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // A null user name becomes an empty string, and each single quote is doubled so
                // the name stays inside its SQL string literal, for example a'b becomes a''b.
                string sCurUser = (ClsPub.CurUserName ?? "").Replace("'", "''");
                string sCurDate = ClsPub.GetServerDate(-1);
                ((ClsSqlHelper)oCn).RunProc(" Update " + this.MvarItemKey + " set HChecker='" + sCurUser + "',HCheckDate='" + sCurDate + "' Where HInterID=" + lngBillKey.ToString());

                // An empty message signals success to the caller.
                sReturn = "";
                return true;
            }
            catch (System.Exception ex)
            {
                // As in ShowBill, the message reaches the caller before the rethrow.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
