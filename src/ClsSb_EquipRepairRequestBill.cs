/*
 * Loads one equipment repair request bill, a header row plus its ordered detail lines, into memory
 * for the base bill class. The constructor registers the main and detail table names, the report
 * title and the bill type codes. ShowBill reads the header into omodel before rebuilding
 * DetailColl from the detail table. Both tables are keyed by HInterID, so one key reads the whole
 * bill. Callers should check the boolean result before using omodel or DetailColl, since a missing
 * header leaves them holding whatever the previous call loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    //1.子类继承DBUtility.ClsXt_BaseBill
    //2.继承时带入公共的主表和子表

    public class ClsSb_EquipRepairRequestBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        ///设备维修申请单---主表
        /// </summary>
        public ClsSb_EquipRepairRequestBillMain omodel = new ClsSb_EquipRepairRequestBillMain();


        /// <summary>
        ///设备维修申请单---子表
        /// </summary>
        public List<ClsSb_EquipRepairRequestBillSub> DetailColl = new List<ClsSb_EquipRepairRequestBillSub>();

        /// <summary>
        /// MvarItemKey and MvarItemKeySub name the same two tables that ShowBill reads. The three
        /// extra detail slots stay empty because only one detail table is used.
        /// </summary>
        public ClsSb_EquipRepairRequestBill()
        {
            //单据名称
            this.MvarItemKeySub = "Sb_EquipRepairRequestBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sb_EquipRepairRequestBillMain";
            this.MvarReportTitle = "设备请修单";
            // BillType and HBillSubType carry the same code for this bill.
            this.BillType = "3908";
            HBillSubType = "3908";
        }
        ~ClsSb_EquipRepairRequestBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false with a not-found message if the header is absent, and true with a success
        /// message after both reads. On any error it copies the exception message into sReturn and
        /// rethrows, so callers get both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet;
                // The header is matched on HInterID, the same column the detail query uses. For
                // example, lngBillKey 120 gives Where HInterID=120, and only the first row
                // returned is mapped.
                oDataSet = this.oCn.RunProcReturn("Select * from Sb_EquipRepairRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipRepairRequestBillMain");
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Apart from HCloseType, the columns from HBackDate to HDeleteMan are kept as
                // trimmed text. Date values arrive as whatever ToString yields for the stored
                // value, and a database null becomes an empty string.
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEquipID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEquipID"]);
                omodel.HRepairID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HRepairID"]);
                omodel.HMangerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HMangerID"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                // These repair period dates are converted with ClsPub.isDate rather than kept as
                // text like the columns above.
                omodel.HRepairBeginDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HRepairBeginDate"]);
                omodel.HRepairEndDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HRepairEndDate"]);
                omodel.HRepairContent = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HRepairContent"]);
                omodel.HCycleUnit = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HCycleUnit"]);
                // HPlanTimes is read as a double here.
                omodel.HPlanTimes = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HPlanTimes"]);
                omodel.HExplanation = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                DataSet oDataSet2;
                // Detail lines share the header's HInterID and are sorted by HEntryID, so
                // DetailColl follows entry order. For key 120, every line with HInterID 120 is
                // loaded.
                oDataSet2 = this.oCn.RunProcReturn("Select * from Sb_EquipRepairRequestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sb_EquipRepairRequestBillSub");
                // The list is cleared only after the detail query has run. A failed query
                // therefore leaves the previous bill's lines in place, while a successful one
                // never mixes lines from two bills.
                DetailColl.Clear();
                for (int i = 0; i < oDataSet2.Tables[0].Rows.Count; i++)
                {
                    ClsSb_EquipRepairRequestBillSub oSub = new ClsSb_EquipRepairRequestBillSub();
                    oSub.HInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HSourceInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = oDataSet2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = oDataSet2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HCloseMan = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = ClsPub.isBool(oDataSet2.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(oDataSet2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HRemark = oDataSet2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Besides the common link and close fields, each line also carries its own
                    // repair ID, repair explanation and manager ID.
                    oSub.HRepairID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HRepairID"]);
                    oSub.HRepairExplanation = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HRepairExplanation"]);
                    oSub.HMangerID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HMangerID"]);
                    DetailColl.Add(oSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }
    }
}
