/*
 * Loads one equipment maintenance plan from the database into memory. The constructor registers
 * the plan's main and detail table names and its bill type codes with ClsXt_BaseBill. ShowBill
 * looks up the header by HInterID and fills omodel, including the plan's cycle unit and cycle
 * length. It then rebuilds DetailColl from the detail rows, sorted by HEntryID. The result and
 * message come back through the return value and sReturn, and errors are rethrown after the
 * message is set.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// 类名:单据类
    /// </summary>
    public class ClsSb_EquipMaintainPlanBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Plan header. ShowBill reuses this single instance, so a lookup that finds nothing leaves
        /// the previously loaded values in place.
        /// </summary>
        public ClsSb_EquipMaintainPlanBillMain omodel = new ClsSb_EquipMaintainPlanBillMain();
        /// <summary>
        /// Plan entries. The list is cleared and refilled on each successful detail query.
        /// </summary>
        public List<ClsSb_EquipMaintainPlanBillSub> DetailColl = new List<ClsSb_EquipMaintainPlanBillSub>();
        public ClsSb_EquipMaintainPlanBill()
        {
            // The main and detail keys are the same tables ShowBill selects from. The other detail
            // keys are blank because the plan uses one detail table.
            MvarItemKeySub = "Sb_EquipMaintainPlanBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sb_EquipMaintainPlanBillMain";
            MvarReportTitle = "设备保养计划";
            // BillType and HBillSubType share one code here. The code's meaning is defined outside
            // this class.
            BillType = "3902";
            HBillSubType = "3902";
        }
        ~ClsSb_EquipMaintainPlanBill()
        {
            // Finalizer whose only action is releasing the detail list reference.
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据信息 
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Single-table lookup by HInterID. The header comes from the first returned row
                // only.
                DataSet m_rsMain = oCn.RunProcReturn("Select * from Sb_EquipMaintainPlanBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipMaintainPlanBillMain");
                // A missing header returns false before any field is assigned, so neither omodel
                // nor DetailColl changes.
                if (m_rsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = m_rsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // Date columns of the business record use ClsPub.isDate, while the maker, updater,
                // checker, closer and deleter timestamps are stored as trimmed strings.
                omodel.HDate = ClsPub.isDate(m_rsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = m_rsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(m_rsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(m_rsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(m_rsMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = m_rsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = m_rsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = m_rsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = m_rsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = m_rsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = m_rsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = m_rsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = m_rsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = m_rsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = m_rsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = m_rsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = m_rsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEquipID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HEquipID"]);
                omodel.HBeginDate = ClsPub.isDate(m_rsMain.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(m_rsMain.Tables[0].Rows[0]["HEndDate"]);
                // The cycle unit is kept as text and the cycle length as a long. These two fields
                // appear only on the plan header, not on the maintenance record.
                omodel.HCycleUnit = m_rsMain.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HCheckCycle = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HCheckCycle"]);
                omodel.HExplanation = m_rsMain.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = m_rsMain.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // Entries are sorted by HEntryID, so HEntryID values 2, 5, 4 load as 2, 4, 5.
                DataSet m_rsDetail = oCn.RunProcReturn(@"Select * from Sb_EquipMaintainPlanBillSub Where HInterID=" + lngBillKey.ToString() +
                                                   " order by HEntryID ", "Sb_EquipMaintainPlanBillSub");
                // The clear comes after the detail query, so a failure in that query leaves the
                // new header paired with the old entries.
                DetailColl.Clear();
                for (int i = 0; i < m_rsDetail.Tables[0].Rows.Count; i++)
                {
                    // Each row gets its own new entry object.
                    ClsSb_EquipMaintainPlanBillSub osubmodel = new ClsSb_EquipMaintainPlanBillSub();
                    osubmodel.HInterID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HInterID"]);
                    osubmodel.HEntryID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HEntryID"]);
                    osubmodel.HSourceInterID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    osubmodel.HSourceEntryID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    osubmodel.HSourceBillType = m_rsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    osubmodel.HSourceBillNo = m_rsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    osubmodel.HRelationQty = ClsPub.isDoule(m_rsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    osubmodel.HRelationMoney = ClsPub.isDoule(m_rsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    osubmodel.HCloseMan = ClsPub.isStrNull(m_rsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    osubmodel.HCloseType = ClsPub.isBool(m_rsDetail.Tables[0].Rows[i]["HCloseType"]);
                    osubmodel.HEntryCloseDate = ClsPub.isDate(m_rsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    osubmodel.HRemark = m_rsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    osubmodel.HMaterID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HMaterID"]);
                    osubmodel.HMaterNumber = m_rsDetail.Tables[0].Rows[i]["HMaterNumber"].ToString().Trim();
                    // Quantities convert to double. Unlike the maintenance record, plan entries
                    // carry no manager ID or number.
                    osubmodel.HQty = ClsPub.isDoule(m_rsDetail.Tables[0].Rows[i]["HQty"]);
                    osubmodel.HQtyMust = ClsPub.isDoule(m_rsDetail.Tables[0].Rows[i]["HQtyMust"]);
                    osubmodel.HUnitID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HUnitID"]);
                    osubmodel.HUnitNumber = m_rsDetail.Tables[0].Rows[i]["HUnitNumber"].ToString().Trim();

                    DetailColl.Add(osubmodel);
                }
                // A fixed success text with a true result means both models now describe bill
                // lngBillKey.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The error text is written to sReturn and the same exception object is rethrown,
                // so callers must catch it rather than test for false.
                sReturn = e.Message;
                throw e;
            }
        }
    }
}
