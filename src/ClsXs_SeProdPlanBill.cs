/*
 * Loads one bill from the database into memory. The header row, found by its HInterID key, fills
 * omodel. An extension row, looked up by the header's bill number, fills the approval fields. Each
 * detail row with the same key becomes one entry in DetailColl. The constructor sets the table
 * keys, report title and bill type that the inherited base bill class works with. ShowBill reuses
 * the same omodel and list on every call, so it overwrites or resets every field it loads and
 * clears the list before refilling it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using System.Windows.Forms;
using Pub_Class;
namespace DAL
{
    public class ClsXs_SeProdPlanBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model. ShowBill writes into this same instance rather than replacing it, so a
        /// reference to it held elsewhere sees whichever bill was shown last.
        /// </summary>
        public ClsXs_SeProdPlanBillMain omodel = new ClsXs_SeProdPlanBillMain();
        /// <summary>
        /// Detail lines, one per row of the detail table. They are kept in the order the query
        /// returns them, because the query asks for no ordering.
        /// </summary>
        public List<Model.ClsXs_SeProdPlanBillSub> DetailColl = new List<ClsXs_SeProdPlanBillSub>();

        public ClsXs_SeProdPlanBill()
        {
            // Names the header table and a single detail table for the base class; the second to
            // fourth sub-table keys are left empty.
            MvarItemKeySub = "Xs_SeProdPlanBillSub"; MvarItemKeySub2 = ""; MvarItemKeySub3 = ""; MvarItemKeySub4 = "";
            MvarItemKey = "Xs_SeProdPlanBillMain"; MvarReportTitle = "产品需求单";
            // The bill type code is kept as a string.
            BillType = "1412";
        }
        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsXs_SeProdPlanBill() { DetailColl = null; }

        /// <summary>
        /// Runs three queries in turn: header, extension and detail. It returns false with a
        /// message when the header is missing and true once everything is loaded. On any exception
        /// it puts the message in sReturn and then rethrows, so the caller gets both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so it goes into the query text as a plain number.
                DataSet MainDs = this.oCn.RunProcReturn("Select * from Xs_SeProdPlanBillMain Where HInterID=" + lngBillKey + "", "Xs_SeProdPlanBillMain");
                // This check comes before any assignment, so a missing bill leaves omodel and
                // DetailColl exactly as the previous call left them.
                if (MainDs.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

                // Only the first row is read; HInterID is expected to pick out a single header.
                omodel.HInterID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(MainDs.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HRemark"]);

                omodel.HCusID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HEmpID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HDeptID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HReceDept = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HReceDept"]);
                omodel.HReceDeptNumber = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HReceDeptNumber"]);
                omodel.HRequstDate = ClsPub.isDate(MainDs.Tables[0].Rows[0]["HRequstDate"]);
                omodel.HConsignDate = ClsPub.isDate(MainDs.Tables[0].Rows[0]["HConsignDate"]);
                omodel.HArtNeed = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HArtNeed"]);
                omodel.HSettingNeed = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HSettingNeed"]);
                omodel.HPackNeed = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HPackNeed"]);
                omodel.HLogo = ClsPub.isBool(MainDs.Tables[0].Rows[0]["HLogo"]);
                omodel.HAddress = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HAddress"]);
                omodel.HCarryWay = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HCarryWay"]);
                omodel.HLinkManID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HLinkPhone = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HInnerBillNo2 = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HInnerBillNo2"]);
                omodel.HExplanation = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HExplanation"]);

                // These audit fields skip the ClsPub converters and are kept as trimmed text. A
                // DBNull column yields an empty string through ToString, so dates stay in whatever
                // text form the data reader gives them.
                omodel.HMaker = MainDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MainDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MainDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MainDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = MainDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MainDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MainDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MainDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = MainDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MainDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = MainDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MainDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // The extension row is matched by bill number, not by HInterID. Single quotes are
                // doubled so that a bill number containing an apostrophe stays inside the string
                // literal. MainDs is reused here, so the header row can no longer be read after
                // this line.
                MainDs = this.oCn.RunProcReturn("Select * from Xs_SeSampleBill_Extend Where HBillNo='" + omodel.HBillNo.Replace("'", "''") + "'", "Xs_SeSampleBill_Extend");
                if (MainDs.Tables[0].Rows.Count != 0)
                {
                    // If several extension rows share the bill number, only the first is used.
                    // HCheckerID comes from the HItemID column.
                    omodel.HCheckerID = ClsPub.isLong(MainDs.Tables[0].Rows[0]["HItemID"]);
                    omodel.HManager = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HManager"]);
                    omodel.HManagerNote = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HManagerNote"]);
                    omodel.HAccManager = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HAccManager"]);
                    omodel.HAccManagerNote = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HAccManagerNote"]);
                    omodel.HLstManager = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HLstManager"]);
                    omodel.HLstManagerNote = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HLstManagerNote"]);
                    omodel.HProdMan = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HProdMan"]);
                    omodel.HProdManNote = ClsPub.isStrNull(MainDs.Tables[0].Rows[0]["HProdManNote"]);
                }
                else
                {
                    // The approval fields are reset here so that values from a previously shown
                    // bill do not linger on the reused omodel when this bill has no extension row.
                    omodel.HCheckerID = 0;
                    omodel.HManager = "";
                    omodel.HManagerNote = "";
                    omodel.HAccManager = "";
                    omodel.HAccManagerNote = "";
                    omodel.HLstManager = "";
                    omodel.HLstManagerNote = "";
                    omodel.HProdMan = "";
                    omodel.HProdManNote = "";
                }
                // Detail rows are selected by the same HInterID as the header.
                MainDs = this.oCn.RunProcReturn("Select * from Xs_SeProdPlanBillSub Where HInterID=" + lngBillKey + "", "Xs_SeProdPlanBillSub");
                // Clearing first matters: without it, showing a bill twice would append its lines
                // a second time.
                DetailColl.Clear();

                for (int i = 0; i < MainDs.Tables[0].Rows.Count; i++)
                {
                    ClsXs_SeProdPlanBillSub TempModel = new ClsXs_SeProdPlanBillSub();
                    // Some columns are passed to the converters as ToString text and others as raw
                    // column values; both forms are used in this loop.
                    TempModel.HInterID = ClsPub.isLong(MainDs.Tables[0].Rows[i]["HInterID"].ToString());
                    TempModel.HEntryID = ClsPub.isLong(MainDs.Tables[0].Rows[i]["HEntryID"].ToString());
                    TempModel.HMaterID = ClsPub.isLong(MainDs.Tables[0].Rows[i]["HMaterID"]);
                    TempModel.HMaterNumber = ClsPub.isStrNull(MainDs.Tables[0].Rows[i]["HMaterNumber"]);
                    TempModel.HUnitID = ClsPub.isLong(MainDs.Tables[0].Rows[i]["HUnitID"]);
                    TempModel.HUnitNumber = ClsPub.isStrNull(MainDs.Tables[0].Rows[i]["HUnitNumber"]);
                    TempModel.HColor = ClsPub.isStrNull(MainDs.Tables[0].Rows[i]["HColor"]);
                    TempModel.HDispose = ClsPub.isStrNull(MainDs.Tables[0].Rows[i]["HDispose"]);

                    TempModel.HQty = ClsPub.isDoule(MainDs.Tables[0].Rows[i]["HQty"]);

                    TempModel.HSecUnitID = ClsPub.isLong(MainDs.Tables[0].Rows[i]["HSecUnitID"]);
                    TempModel.HSecUnitNumber = ClsPub.isStrNull(MainDs.Tables[0].Rows[i]["HSecUnitNumber"]);
                    TempModel.HSecUnitRate = ClsPub.isDoule(MainDs.Tables[0].Rows[i]["HSecUnitRate"]);
                    TempModel.HSecQty = ClsPub.isDoule(MainDs.Tables[0].Rows[i]["HSecQty"]);

                    TempModel.HOtherQty = ClsPub.isDoule(MainDs.Tables[0].Rows[i]["HOtherQty"]);

                    TempModel.HRemark = ClsPub.isStrNull(MainDs.Tables[0].Rows[i]["HRemark"]);

                    TempModel.HType = ClsPub.isStrNull(MainDs.Tables[0].Rows[i]["HType"]);
                    // The source fields link each line back to the bill it came from: its key,
                    // entry, type and number.
                    TempModel.HSourceInterID = ClsPub.isLong(MainDs.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    TempModel.HSourceEntryID = ClsPub.isLong(MainDs.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    TempModel.HSourceBillType = MainDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    TempModel.HSourceBillNo = MainDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    TempModel.HRelationQty = ClsPub.isDoule(MainDs.Tables[0].Rows[i]["HRelationQty"].ToString());
                    TempModel.HRelationMoney = ClsPub.isDoule(MainDs.Tables[0].Rows[i]["HRelationMoney"].ToString());

                    this.DetailColl.Add(TempModel);
                }
                // Set only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is filled before the rethrow, so a caller that catches the exception can
                // still read the message.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
