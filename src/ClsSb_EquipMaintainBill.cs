/*
 * Loads one equipment maintenance record from the database into memory, as a header plus its
 * detail entries. The constructor registers the main and detail table names and the bill type
 * codes with the ClsXt_BaseBill base class. ShowBill reads the header row whose HInterID matches
 * the key into omodel. It then reloads DetailColl from the detail rows, sorted by HEntryID.
 * Callers read omodel and DetailColl after a successful call. A failed lookup returns false, and a
 * database error is rethrown.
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
    public class ClsSb_EquipMaintainBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model filled by ShowBill. It is created once and then overwritten field by field,
        /// never replaced, so after a not-found result it still holds whatever the previous
        /// successful call loaded.
        /// </summary>
        public ClsSb_EquipMaintainBillMain omodel = new ClsSb_EquipMaintainBillMain();
        /// <summary>
        /// Detail entries in ascending HEntryID order. ShowBill empties and rebuilds this list, so
        /// it always holds the entries of a single bill only.
        /// </summary>
        public List<ClsSb_EquipMaintainBillSub> DetailColl = new List<ClsSb_EquipMaintainBillSub>();
        public ClsSb_EquipMaintainBill()
        {
            // These table names match the two tables ShowBill queries. The three extra detail keys
            // stay blank because this bill has only one detail table.
            MvarItemKeySub = "Sb_EquipMaintainBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sb_EquipMaintainBillMain";
            MvarReportTitle = "设备保养记录";
            // Here BillType and HBillSubType get the same code, unlike the repair check bill,
            // which sets only BillType.
            BillType = "3901";
            HBillSubType = "3901";
        }
        ~ClsSb_EquipMaintainBill()
        {
            // Runs only when the collector finalizes the object. Its only effect is to drop the
            // reference to the detail list.
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据信息 
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Looks the header up by HInterID, with the key written into the query text. The
                // DataSet table is named after the main table.
                DataSet m_rsMain = oCn.RunProcReturn("Select * from Sb_EquipMaintainBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipMaintainBillMain");
                // The not-found branch returns before either model is touched, so omodel and
                // DetailColl keep their earlier contents.
                if (m_rsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only Rows[0] is read. Any further rows with the same HInterID are ignored.
                omodel.HInterID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = m_rsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HDate, HBeginDate and HEndDate go through ClsPub.isDate, while the audit stamps
                // below (make, update, back, check, close, delete) are kept as trimmed text.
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
                // HEquipID links the record to one piece of equipment. It is converted with isLong
                // like the other ID columns.
                omodel.HEquipID = ClsPub.isLong(m_rsMain.Tables[0].Rows[0]["HEquipID"]);
                omodel.HBeginDate = ClsPub.isDate(m_rsMain.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(m_rsMain.Tables[0].Rows[0]["HEndDate"]);
                omodel.HPlanNo = m_rsMain.Tables[0].Rows[0]["HPlanNo"].ToString().Trim();
                omodel.HExplanation = m_rsMain.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = m_rsMain.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // The ORDER BY fixes list order. For example, stored entries with HEntryID 3, 1, 2
                // end up as DetailColl[0..2] with HEntryID 1, 2, 3.
                DataSet m_rsDetail = oCn.RunProcReturn(@"Select * from Sb_EquipMaintainBillSub Where HInterID=" + lngBillKey.ToString() +
                                                   " order by HEntryID ", "Sb_EquipMaintainBillSub");
                // Clearing happens only after the detail query has returned. If that query throws,
                // omodel already holds the new header while DetailColl still holds the previous
                // bill's entries.
                DetailColl.Clear();
                for (int i = 0; i < m_rsDetail.Tables[0].Rows.Count; i++)
                {
                    // A fresh object is created for each row, so list entries never share one
                    // instance.
                    ClsSb_EquipMaintainBillSub osubmodel = new ClsSb_EquipMaintainBillSub();
                    osubmodel.HInterID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HInterID"]);
                    osubmodel.HEntryID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HEntryID"]);
                    osubmodel.HSourceInterID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    osubmodel.HSourceEntryID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    osubmodel.HSourceBillType = m_rsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    osubmodel.HSourceBillNo = m_rsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Relation quantity and money, plus HQty and HQtyMust below, are converted to
                    // double with ClsPub.isDoule.
                    osubmodel.HRelationQty = ClsPub.isDoule(m_rsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    osubmodel.HRelationMoney = ClsPub.isDoule(m_rsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    osubmodel.HCloseMan = ClsPub.isStrNull(m_rsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    osubmodel.HCloseType = ClsPub.isBool(m_rsDetail.Tables[0].Rows[i]["HCloseType"]);
                    osubmodel.HEntryCloseDate = ClsPub.isDate(m_rsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    osubmodel.HRemark = m_rsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    osubmodel.HMaterID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HMaterID"]);
                    osubmodel.HMaterNumber = m_rsDetail.Tables[0].Rows[i]["HMaterNumber"].ToString().Trim();
                    osubmodel.HQty = ClsPub.isDoule(m_rsDetail.Tables[0].Rows[i]["HQty"]);
                    osubmodel.HQtyMust = ClsPub.isDoule(m_rsDetail.Tables[0].Rows[i]["HQtyMust"]);
                    osubmodel.HUnitID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HUnitID"]);
                    osubmodel.HUnitNumber = m_rsDetail.Tables[0].Rows[i]["HUnitNumber"].ToString().Trim();
                    // Unlike the plan bill, each maintenance entry also carries a manager ID and
                    // number.
                    osubmodel.HManagerID = ClsPub.isLong(m_rsDetail.Tables[0].Rows[i]["HManagerID"]);
                    osubmodel.HManagerNumber = m_rsDetail.Tables[0].Rows[i]["HManagerNumber"].ToString().Trim();
                    DetailColl.Add(osubmodel);
                }
                // On success, sReturn carries a fixed success message and the method returns true.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is stored in the ref parameter before the exception is rethrown. The
                // method therefore never returns false for a database or conversion error, and the
                // caller sees the text only if it catches the exception.
                sReturn = e.Message;
                throw e;
            }
        }
    }
}
