/*
 * Loads one equipment repair acceptance record from the database into memory. The constructor
 * registers the main and detail table names and sets BillType, leaving HBillSubType as the base
 * class leaves it. ShowBill reads the header row matching HInterID into omodel, including
 * department, employee, manager, check start date and check result. It then rebuilds DetailColl
 * from the detail rows in HEntryID order. Each detail row holds a check item ID, its content text
 * and a manager ID, with no material or quantity columns.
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
    public class ClsSb_EquipRepairCheckBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model reused across ShowBill calls. It is overwritten in place only when the
        /// header row is found.
        /// </summary>
        public ClsSb_EquipRepairCheckBillMain omodel = new ClsSb_EquipRepairCheckBillMain();
        /// <summary>
        /// Check entries for the bill last loaded successfully, sorted by HEntryID.
        /// </summary>
        public List<ClsSb_EquipRepairCheckBillSub> DetailColl = new List<ClsSb_EquipRepairCheckBillSub>();

        public ClsSb_EquipRepairCheckBill()
        {
            // Table keys matching the two tables ShowBill reads. No second to fourth detail tables
            // exist for this bill.
            MvarItemKeySub = "Sb_EquipRepairCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sb_EquipRepairCheckBillMain";
            MvarReportTitle = "设备维修验收单";
            // Only BillType is assigned here. HBillSubType is not set in this constructor, unlike
            // the two maintenance bills.
            BillType = "3911";
        }
        ~ClsSb_EquipRepairCheckBill()
        {
            // Finalizer that only nulls the detail list reference.
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据信息 
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Header lookup by HInterID. Only the first row of the result is used.
                DataSet m_rsMain = oCn.RunProcReturn("Select * from Sb_EquipRepairCheckBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipRepairCheckBillMain");
                // Returns false with a not-found message before touching omodel or DetailColl, so
                // both keep their previous contents.
                if (m_rsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // The assignment order differs from the maintenance bills but has no effect, since
                // each field is independent.
                omodel.HYear = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(m_rsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(m_rsMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(m_rsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = m_rsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(m_rsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = m_rsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = m_rsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = m_rsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = m_rsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = m_rsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = m_rsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = m_rsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = m_rsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = m_rsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = m_rsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = m_rsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // Unlike the maintenance headers, this header has its own close flag, converted
                // with ClsPub.isBool.
                omodel.HCloseType = ClsPub.isBool(m_rsMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = m_rsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = m_rsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEquipID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HEquipID"]);
                omodel.HEmpID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HManagerID"]);
                // HCheckBeginDate is the only date column on this header besides HDate that goes
                // through isDate. The audit stamps above stay as text.
                omodel.HCheckBeginDate = ClsPub.isDate(m_rsMain.Tables[0].Rows[0]["HCheckBeginDate"]);
                omodel.HDeptID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HDeptID"]);
                // The check result is read as free text, not as a code.
                omodel.HCheckResult = m_rsMain.Tables[0].Rows[0]["HCheckResult"].ToString().Trim();
                omodel.HExplanation = m_rsMain.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = m_rsMain.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // Detail rows come back ascending by HEntryID. For example, HEntryID 10, 20, 15
                // load as 10, 15, 20.
                DataSet m_rsDetail = oCn.RunProcReturn(@"Select * from Sb_EquipRepairCheckBillSub Where HInterID=" + lngBillKey.ToString() +
                                                   " order by HEntryID ", "Sb_EquipRepairCheckBillSub");
                // Cleared only after the detail query has returned. If it throws, the updated
                // header sits beside the previous bill's entries.
                DetailColl.Clear();
                for (int i = 0; i < m_rsDetail.Tables[0].Rows.Count; i++)
                {
                    ClsSb_EquipRepairCheckBillSub osubmodel = new ClsSb_EquipRepairCheckBillSub();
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
                    // Each entry references a check item by ID and also keeps its content as
                    // trimmed text.
                    osubmodel.HRepairCheckID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HRepairCheckID"]);
                    osubmodel.HRepairCheckContent = m_rsDetail.Tables[0].Rows[i]["HRepairCheckContent"].ToString().Trim();
                    // The manager ID appears both on the header and on each entry, and the two are
                    // read independently.
                    osubmodel.HManagerID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HManagerID"]);
                    DetailColl.Add(osubmodel);
                }
                // Success message with a true result once both header and entries are loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // sReturn gets the exception message before the rethrow, so the false result is
                // reserved for a missing header.
                sReturn = e.Message;
                throw e;
            }
        }
    }
}
