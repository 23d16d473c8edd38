/*
 * Loads one equipment repair dispatch bill, its header and ordered detail lines, into memory for
 * the base bill class. The constructor registers the table names, the report title and the bill
 * type. ShowBill reads the header row into omodel first and then rebuilds DetailColl from the
 * detail table, looking both up by HInterID. The boolean result tells callers whether omodel and
 * DetailColl now describe the requested bill; on false they still hold the data from any earlier
 * call.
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

    public class ClsSb_EquipRepairSendWorkBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        ///维修派工单---主表
        /// </summary>
        public ClsSb_EquipRepairSendWorkBillMain omodel = new ClsSb_EquipRepairSendWorkBillMain();


        /// <summary>
        ///维修派工单---子表
        /// </summary>
        public List<ClsSb_EquipRepairSendWorkBillSub> DetailColl = new List<ClsSb_EquipRepairSendWorkBillSub>();

        /// <summary>
        /// Sets the base bill's main and detail table names, which must match the SQL in ShowBill.
        /// The extra detail slots are left empty.
        /// </summary>
        public ClsSb_EquipRepairSendWorkBill()
        {
            //单据名称
            this.MvarItemKeySub = "Sb_EquipRepairSendWorkBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sb_EquipRepairSendWorkBillMain";
            this.MvarReportTitle = "设备维修派工单";
            // Only BillType is set here, so HBillSubType keeps whatever value it has from the base
            // class.
            BillType = "3909";
        }
        ~ClsSb_EquipRepairSendWorkBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Reports success through both the return value and sReturn. It returns false with a
        /// not-found message when the header is missing and true with a success message after
        /// loading. On error, the message is written to sReturn before the exception is rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet;
                // lngBillKey is concatenated into the query, so key 88 gives Where HInterID=88.
                // Only the first returned row is mapped into omodel.
                oDataSet = this.oCn.RunProcReturn("Select * from Sb_EquipRepairSendWorkBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipRepairSendWorkBillMain");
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
                // Apart from HCloseType, HBackDate through HDeleteMan are copied as trimmed text.
                // A database null becomes an empty string, and dates keep the text form that
                // ToString gives them.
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
                omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);
                // HPlanTimes is converted with ClsPub.isLong here, so it is read as a whole
                // number.
                omodel.HPlanTimes = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPlanTimes"]);
                omodel.HManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HRepairPlanBeginDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HRepairPlanBeginDate"]);
                omodel.HRepairPlanEndDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HRepairPlanEndDate"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                // HRepairContent through HInnerBillNo use ToString().Trim() directly rather than
                // ClsPub.isStrNull. A null column therefore yields an empty string through
                // DBNull's own ToString.
                omodel.HRepairContent = oDataSet.Tables[0].Rows[0]["HRepairContent"].ToString().Trim();
                omodel.HCycleUnit = oDataSet.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HExplanation = oDataSet.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = oDataSet.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                DataSet oDataSet2;
                // Detail lines match the header's HInterID and come back sorted by HEntryID. For
                // key 88, every line with HInterID 88 is added in entry order.
                oDataSet2 = this.oCn.RunProcReturn("Select * from Sb_EquipRepairSendWorkBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sb_EquipRepairSendWorkBillSub");
                // Clearing happens after the detail query returns, so an exception from that query
                // leaves the earlier lines untouched.
                DetailColl.Clear();
                for (int i = 0; i < oDataSet2.Tables[0].Rows.Count; i++)
                {
                    ClsSb_EquipRepairSendWorkBillSub oSub = new ClsSb_EquipRepairSendWorkBillSub();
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
                    // Each dispatch line adds its own repair ID, repair explanation and manager ID
                    // to the shared link and close fields.
                    oSub.HRepairID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HRepairID"]);
                    oSub.HRepairExplanation = oDataSet2.Tables[0].Rows[i]["HRepairExplanation"].ToString().Trim();
                    oSub.HManagerID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HManagerID"]);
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
