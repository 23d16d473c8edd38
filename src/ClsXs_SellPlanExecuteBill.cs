/*
 * Shows and deletes one bill whose header and detail rows live in two tables keyed by HInterID.
 * ShowBill fills omodel from the header row and rebuilds DetailColl from the detail rows.
 * DeleteBill runs a stored procedure with the bill key, then calls the base class to delete the
 * header and the detail rows, all inside one transaction that is rolled back if any step throws.
 * The constructor sets the table keys, the report title, and a bill type and subtype that are both
 * "1416".
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using System.Windows.Forms;
using Pub_Class;

namespace DAL
{
    public class ClsXs_SellPlanExecuteBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model, overwritten in place by ShowBill.
        /// </summary>
        public ClsXs_SellPlanExecuteBillMain omodel = new ClsXs_SellPlanExecuteBillMain();
        /// <summary>
        /// Detail lines of the bill last shown, in the order the query returns them.
        /// </summary>
        public List<Model.ClsXs_SellPlanExecuteBillSub> DetailColl = new List<ClsXs_SellPlanExecuteBillSub>();

        public ClsXs_SellPlanExecuteBill()
        {
            // Only one detail table is named; the other sub-table keys are left empty.
            MvarItemKeySub = "Xs_SellPlanExecuteBillSub"; MvarItemKeySub2 = ""; MvarItemKeySub3 = ""; MvarItemKeySub4 = "";
            MvarItemKey = "Xs_SellPlanExecuteBillMain"; MvarReportTitle = "销售计划执行";
            BillType = "1416";
            // The subtype is set to the same code as the type.
            HBillSubType = "1416";
        }
        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsXs_SellPlanExecuteBill() { DetailColl = null; }

        /// <summary>
        /// Returns false with a message if the header row is missing, and true after loading the
        /// header and all detail rows. Any exception puts its message in sReturn and is then
        /// rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet MainDs = this.oCn.RunProcReturn("Select * from Xs_SellPlanExecuteBillMain Where HInterID=" + lngBillKey + "", "Xs_SellPlanExecuteBillMain");
                // Nothing has been assigned yet, so a missing bill leaves the previous contents
                // untouched.
                if (MainDs.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

                this.omodel.HInterID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HBillNo = MainDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HDate = ClsPub.isDate(MainDs.Tables[0].Rows[0]["HDate"]);
                this.omodel.HYear = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HPeriod"]);
                // The current, next and flow IDs of the approval process are read as numbers.
                this.omodel.HCheckItemNowID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = MainDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The status is read as an int, while the type and subtype are read as strings.
                this.omodel.HBillStatus = ClsPub.isInt(MainDs.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HBillType = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HBillSubType"]);
                // The audit fields are trimmed text, and DBNull becomes an empty string through
                // ToString.
                this.omodel.HMaker = MainDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = MainDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = MainDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = MainDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = MainDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = MainDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = MainDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = MainDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = MainDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = MainDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = MainDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = MainDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                this.omodel.HEmpID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HDeptID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HCurID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HCurID"]);
                this.omodel.HExRate = ClsPub.isDoule(MainDs.Tables[0].Rows[0]["HExRate"]);
                this.omodel.HExplanation = MainDs.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                this.omodel.HInnerBillNo = MainDs.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // A separate DataSet is used here, so the header result in MainDs stays available.
                DataSet ItemDs = this.oCn.RunProcReturn("Select * from Xs_SellPlanExecuteBillSub Where HInterID=" + lngBillKey + "", "Xs_SellPlanExecuteBillSub");
                // Clearing first matters: without it, repeated calls would append duplicate lines.
                DetailColl.Clear();
                for (int i = 0; i < ItemDs.Tables[0].Rows.Count; i++)
                {
                    ClsXs_SellPlanExecuteBillSub TempModel = new ClsXs_SellPlanExecuteBillSub();
                    TempModel.HInterID = ClsPub.isLong(ItemDs.Tables[0].Rows[i]["HInterID"]);
                    TempModel.HEntryID = ClsPub.isLong(ItemDs.Tables[0].Rows[i]["HEntryID"]);
                    TempModel.HSourceInterID = ClsPub.isLong(ItemDs.Tables[0].Rows[i]["HSourceInterID"]);
                    TempModel.HSourceEntryID = ClsPub.isLong(ItemDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    TempModel.HSourceBillType = ItemDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    TempModel.HSourceBillNo = ItemDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    TempModel.HRelationQty = ClsPub.isDoule(ItemDs.Tables[0].Rows[i]["HRelationQty"]);
                    TempModel.HRelationMoney = ClsPub.isDoule(ItemDs.Tables[0].Rows[i]["HRelationMoney"]);

                    TempModel.HCloseMan = ClsPub.isStrNull(ItemDs.Tables[0].Rows[i]["HCloseMan"]);
                    // HCloseType is read as a bool, and the close date goes through the date
                    // converter.
                    TempModel.HCloseType = ClsPub.isBool(ItemDs.Tables[0].Rows[i]["HCloseType"]);
                    TempModel.HEntryCloseDate = ClsPub.isDate(ItemDs.Tables[0].Rows[i]["HEntryCloseDate"]);
                    TempModel.HRemark = ItemDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    TempModel.HMaterID = ClsPub.isLong(ItemDs.Tables[0].Rows[i]["HMaterID"]);
                    TempModel.HUnitID = ClsPub.isLong(ItemDs.Tables[0].Rows[i]["HUnitID"]);

                    // Both the planned quantity and the actual quantity are kept on each line.
                    TempModel.HPlanQty = ClsPub.isDoule(ItemDs.Tables[0].Rows[i]["HPlanQty"]);
                    TempModel.HQty = ClsPub.isDoule(ItemDs.Tables[0].Rows[i]["HQty"]);
                    TempModel.HPrice = ClsPub.isDoule(ItemDs.Tables[0].Rows[i]["HPrice"]);
                    TempModel.HMoney = ClsPub.isDoule(ItemDs.Tables[0].Rows[i]["HMoney"]);

                    this.DetailColl.Add(TempModel);
                }
                // Reached only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex) { sReturn = ex.Message; throw ex; }
        }

        /// <summary>
        /// Deletes the bill in one transaction: the stored procedure first, then the header, then
        /// the detail rows. Any failure rolls back all of it and rethrows.
        /// </summary>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                // The procedure runs while the bill's header and detail rows still exist, because
                // the deletes come after it.
                this.oCn.RunProc("exec h_p_Xs_SellPlanExecuteUpdateToPlanDelete "+lngBillKey);
                // The header is removed before the detail rows; both calls use the table keys set
                // in the constructor.
                base.DeleteBillMain(lngBillKey);
                base.DeleteBillSub(lngBillKey);
                // The message is set before Commit. If Commit itself throws, the catch block
                // replaces this message with the exception's.
                sReturn = "删除单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Rolls back the transaction begun above, so none of the three steps stays partly
                // applied, and then the exception is rethrown.
                this.oCn.RollBack();
                throw ex;
            }
        }
    }
}
