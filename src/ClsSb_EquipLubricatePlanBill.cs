/*
 * Loads one equipment lubrication plan bill by its internal ID, putting the header in omodel and
 * the detail lines in DetailColl. Construction sets the main and detail table keys, the report
 * title and the type codes held by ClsXt_BaseBill. ShowBill queries the header first and returns
 * false if nothing matches. On a match it fills the header, including the cycle unit and cycle
 * count, and then rebuilds the detail list in HEntryID order. Each detail line carries a material,
 * unit, lubrication part, claim and manager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using Model;
using DBUtility;

using Pub_Class;//--ClsSqlHelper

namespace DAL
{
    public class ClsSb_EquipLubricatePlanBill : ClsXt_BaseBill
    {
        /// <summary>
        /// A single header object per instance; each successful ShowBill overwrites its fields
        /// rather than replacing it.
        /// </summary>
        public ClsSb_EquipLubricatePlanBillMain omodel = new ClsSb_EquipLubricatePlanBillMain();
        /// <summary>
        /// Rebuilt by ShowBill from the detail table, one entry per row.
        /// </summary>
        public List<ClsSb_EquipLubricatePlanBillSub> DetailColl = new List<ClsSb_EquipLubricatePlanBillSub>();
        public ClsSb_EquipLubricatePlanBill()
            : base()
        {
            // The main and detail keys equal the Sb_EquipLubricatePlanBill table names queried in
            // ShowBill, so the two must change together.
            MvarItemKeySub = "Sb_EquipLubricatePlanBillSub";
            // Additional detail table keys are unused by this bill and set to empty strings.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sb_EquipLubricatePlanBillMain";
            MvarReportTitle = "设备润滑计划";
            // BillType and HBillSubType share one code value.
            base.BillType = "3906";
            base.HBillSubType = "3906";
        }
        ~ClsSb_EquipLubricatePlanBill()
        {
            DetailColl = null;
        }
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // lngBillKey is appended as a number to the SQL text; if it matched several rows,
                // only the first would be loaded.
                DataSet dsChall = oCn.RunProcReturn("Select * from Sb_EquipLubricatePlanBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipLubricatePlanBillMain");
                // With no header row, the method exits before modifying omodel or DetailColl, so
                // stale data from an earlier call remains.
                if (dsChall.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Every assignment reads its column by name; a column the query did not return
                // raises an exception caught below.
                omodel.HInterID = ClsPub.isLong(dsChall.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = dsChall.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(dsChall.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dsChall.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsChall.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsChall.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsChall.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsChall.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsChall.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsChall.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(dsChall.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsChall.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = dsChall.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit fields are stored as trimmed strings, and NULL values become empty strings
                // via DBNull.ToString.
                omodel.HMakeDate = dsChall.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsChall.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsChall.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dsChall.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsChall.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsChall.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsChall.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dsChall.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsChall.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dsChall.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsChall.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEquipID = Pub_Class.ClsPub.isLong(dsChall.Tables[0].Rows[0]["HEquipID"]);
                omodel.HBeginDate = Pub_Class.ClsPub.isDate(dsChall.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = Pub_Class.ClsPub.isDate(dsChall.Tables[0].Rows[0]["HEndDate"]);
                // The cycle is split into a text unit and a long count, both loaded from the
                // header.
                omodel.HCycleUnit = dsChall.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HCheckCycle = Pub_Class.ClsPub.isLong(dsChall.Tables[0].Rows[0]["HCheckCycle"]);
                omodel.HExplanation = dsChall.Tables[0].Rows[0]["HExplanation"].ToString().Trim();

                omodel.HInnerBillNo = dsChall.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // The detail query uses the same key and sorts by HEntryID, which sets the order
                // of DetailColl.
                DataSet dsDetailell = oCn.RunProcReturn("Select * from Sb_EquipLubricatePlanBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sb_EquipLubricatePlanBillSub");

                // The clear happens only after the header was found, so an empty detail table
                // yields an empty list and a true result.
                DetailColl.Clear();

                for (int i = 0; i < dsDetailell.Tables[0].Rows.Count; i++)
                {
                    ClsSb_EquipLubricatePlanBillSub oSub = new ClsSb_EquipLubricatePlanBillSub();
                    oSub.HInterID = Pub_Class.ClsPub.isLong(dsDetailell.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = Pub_Class.ClsPub.isLong(dsDetailell.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HSourceInterID = Pub_Class.ClsPub.isLong(dsDetailell.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = Pub_Class.ClsPub.isLong(dsDetailell.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = dsDetailell.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = dsDetailell.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = Pub_Class.ClsPub.isDoule(dsDetailell.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = Pub_Class.ClsPub.isDoule(dsDetailell.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HCloseMan = Pub_Class.ClsPub.isStrNull(dsDetailell.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = Pub_Class.ClsPub.isBool(dsDetailell.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HEntryCloseDate = Pub_Class.ClsPub.isDate(dsDetailell.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HRemark = dsDetailell.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Material, unit and manager are each loaded as an ID plus a number string.
                    oSub.HMaterID = Pub_Class.ClsPub.isLong(dsDetailell.Tables[0].Rows[i]["HMaterID"]);
                    oSub.HMaterNumber = dsDetailell.Tables[0].Rows[i]["HMaterNumber"].ToString().Trim();
                    oSub.HLubricatePart = dsDetailell.Tables[0].Rows[i]["HLubricatePart"].ToString().Trim();
                    oSub.HClaim = dsDetailell.Tables[0].Rows[i]["HClaim"].ToString().Trim();
                    oSub.HUnitID = Pub_Class.ClsPub.isLong(dsDetailell.Tables[0].Rows[i]["HUnitID"]);
                    oSub.HUnitNumber = dsDetailell.Tables[0].Rows[i]["HUnitNumber"].ToString().Trim();
                    oSub.HManagerID = Pub_Class.ClsPub.isLong(dsDetailell.Tables[0].Rows[i]["HManagerID"]);
                    oSub.HManagerNumber = dsDetailell.Tables[0].Rows[i]["HManagerNumber"].ToString().Trim();

                    DetailColl.Add(oSub);

                }

                // Success text, set only when header and detail loading both finished.
                sReturn = "显示单据成功！";

                return true;

            }
            catch (Exception EE)
            {

                // The exception's message is copied into sReturn and the exception is rethrown, so
                // the caller sees an exception rather than false, and the model may be partly
                // updated.
                sReturn = EE.Message;
                throw EE;
            }

        }
    }
}
