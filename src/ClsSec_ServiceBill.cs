/*
 * Loads one saved bill whose report title is 服务单 (bill type code 3001) from the database into
 * memory. The constructor registers the header table Sec_ServiceBillMain and the first detail
 * table in the inherited base-bill fields. ShowBill reads the header row into omodel and then
 * fills three lists in turn from Sec_ServiceBillSub, Sec_ServiceBillSub1 and Sec_ServiceBillEmp,
 * each filtered by the same HInterID and ordered by HEntryID. All four objects are public and are
 * overwritten on each successful call. A missing header returns false with an error text; any
 * other failure sets that text and rethrows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Pub_Class;
using DBUtility;


namespace DAL
{
    /// <summary>
    /// Builds on ClsXt_BaseBill for the oCn connection and the key, title and type fields set
    /// below; only ShowBill is overridden.
    /// </summary>
    public class ClsSec_ServiceBill : ClsXt_BaseBill
    {

        #region "  定义工作变量与属性 -----------"
        //定义单据模型及明细模型集合
        public Model.ClsSec_ServiceBillMain omodel = new Model.ClsSec_ServiceBillMain();

        /// <summary>
        /// Lines from Sec_ServiceBillSub, each with material, unit, warehouse, quantity, price and
        /// money columns plus a second set of close and relation fields.
        /// </summary>
        public List<Model.ClsSec_ServiceBillSub> DetailColl = new List<Model.ClsSec_ServiceBillSub>();
        /// <summary>
        /// Lines from Sec_ServiceBillSub1, which carry HMaintainID on top of the entry columns that
        /// all three detail tables share.
        /// </summary>
        public List<Model.ClsSec_ServiceBillSub1> DetailColl2 = new List<Model.ClsSec_ServiceBillSub1>();
        /// <summary>
        /// Lines from Sec_ServiceBillEmp, each naming an employee through HEmpID, with HManagerFlag
        /// and HArea kept as text.
        /// </summary>
        public List<Model.ClsSec_ServiceBillEmp> DetailEmpColl = new List<Model.ClsSec_ServiceBillEmp>();

        //初始化关键字与单据名
        public ClsSec_ServiceBill()
        {
            // Only Sec_ServiceBillSub is registered as a sub key; ShowBill reads the Sub1 and Emp
            // tables directly, and they are not named in the base fields.
            this.MvarItemKeySub = "Sec_ServiceBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            // MvarItemKey names the header table that ShowBill queries by HInterID.
            this.MvarItemKey = "Sec_ServiceBillMain";
            MvarReportTitle = "服务单";
            // BillType and HBillSubType both carry the same code for this bill.
            this.BillType ="3001";
            this.HBillSubType ="3001";
        }

        //释构
        ~ClsSec_ServiceBill()
        {
            // Runs on finalization and drops only DetailColl, leaving DetailColl2, DetailEmpColl
            // and omodel as they are.
            DetailColl = null;
        }
        #endregion


        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据编号</param>
        /// <param name="sReturn">返回错误原因</param>
        /// <returns></returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            // Exceptions from any of the four queries or from the field conversions are caught
            // below, copied to sReturn and rethrown; only a missing header produces a false
            // return.
            try
            {
                // Reads the header by internal ID; the long key is appended as digits, e.g. 1052
                // gives Where HInterID=1052.
                DataSet DsTemp = oCn.RunProcReturn("Select * from Sec_ServiceBillMain Where HInterID=" + lngBillKey.ToString(), "Sec_ServiceBillMain");
                // With no header row the method stops here, before any list is cleared, so every
                // collection keeps the contents of an earlier call.
                if (DsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //--取单据头
                omodel.HYear = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DsTemp.Tables[0].Rows[0]["HDate"]);
                // Only the first row is read. Columns read with ToString().Trim() become an empty
                // string when they are DBNull; typed columns go through the ClsPub converters.
                omodel.HBillNo = DsTemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DsTemp.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DsTemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates stay as trimmed strings,
                // unlike HDate, which is converted.
                omodel.HBackDate = DsTemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DsTemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DsTemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DsTemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DsTemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DsTemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DsTemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DsTemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DsTemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DsTemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DsTemp.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DsTemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DsTemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HCusID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCusID"]);
                omodel.HDeptID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HDeptID"]);
                // The header carries its own HMaterID and HUnitID, separate from the per-line
                // HMaterID and HUnitID read into DetailColl.
                omodel.HMaterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HUnitID"]);
                omodel.HSecTypeID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HSecTypeID"]);
                omodel.HEmpID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HMangerID"]);
                omodel.HWorkCompID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HWorkCompID"]);
                omodel.HRepairTypeID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HRepairTypeID"]);
                omodel.HSSID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HSSID"]);
                omodel.HEvaluateStatusID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HEvaluateStatusID"]);
                // HRunTimes, HSecTimes and HEveExpense are numeric, while HExhaust, HFrequency and
                // HTemperature are kept as text, so no unit conversion happens here.
                omodel.HRunTimes = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HRunTimes"]);
                omodel.HSecTimes = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HSecTimes"]);
                omodel.HEveExpense = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HEveExpense"]);
                omodel.HExhaust = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HExhaust"]);
                omodel.HFrequency = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HFrequency"]);
                omodel.HTemperature = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HTemperature"]);
                // HSumMoney, HRebate and HRelMoney are taken as stored and are not recomputed from
                // the lines.
                omodel.HSumMoney = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HCusAdvice = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HCusAdvice"]);
                omodel.HExplanation = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRebate = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HRebate"]);
                omodel.HRelMoney = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HRelMoney"]);
                omodel.HName = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HName"]);
                // HXCBY is read as a number and HDLZS as a bool, both as stored.
                omodel.HXCBY = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HXCBY"]);
                omodel.HServiceType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HServiceType"]);
                omodel.HDLZS = ClsPub.isBool(DsTemp.Tables[0].Rows[0]["HDLZS"]);
                omodel.HBarCode = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HBarCode"]);
                omodel.HAddress = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HAddress"]);
                omodel.HLinkPhone = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HFax = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HFax"]);

                //--系统字段
                //系统字段已经取了

                //---取单据体
                DataSet DsTempEntry = oCn.RunProcReturn("Select * from Sec_ServiceBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sec_ServiceBillSub");
                // Clearing before filling makes a repeated call replace the lines instead of
                // appending to them; a bill without rows leaves the list empty.
                DetailColl.Clear();
                for (int i = 0; i < DsTempEntry.Tables[0].Rows.Count; i++)
                {
                    // A new model object is made for each row, so list order follows the ORDER BY
                    // HEntryID.
                    Model.ClsSec_ServiceBillSub oTempModel = new Model.ClsSec_ServiceBillSub();
                    oTempModel.HInterID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HInterID"]);
                    oTempModel.HEntryID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HEntryID"]);
                    oTempModel.HSourceInterID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HSourceInterID"]);
                    oTempModel.HSourceEntryID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HSourceEntryID"]);
                    oTempModel.HSourceBillType = DsTempEntry.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oTempModel.HSourceBillNo = DsTempEntry.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oTempModel.HRelationQty = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HRelationQty"]);
                    oTempModel.HRelationMoney = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HRelationMoney"]);
                    oTempModel.HCloseMan = ClsPub.isStrNull(DsTempEntry.Tables[0].Rows[i]["HCloseMan"]);
                    oTempModel.HCloseType = ClsPub.isBool(DsTempEntry.Tables[0].Rows[i]["HCloseType"]);
                    // The line close date is converted with ClsPub.isDate, whereas the header
                    // close date stays text.
                    oTempModel.HEntryCloseDate = ClsPub.isDate(DsTempEntry.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oTempModel.HRemark = DsTempEntry.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oTempModel.HMaterID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HMaterID"]);
                    oTempModel.HUnitID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HUnitID"]);
                    // HWHID appears only in this first detail table, not in the other two.
                    oTempModel.HWHID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HWHID"]);
                    oTempModel.HQtyMust = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HQtyMust"]);
                    oTempModel.HQty = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HQty"]);
                    oTempModel.HPrice = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HPrice"]);
                    oTempModel.HMoney = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HMoney"]);
                    oTempModel.HRelMoney = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HRelMoney"]);
                    oTempModel.HBatchNo = ClsPub.isStrNull(DsTempEntry.Tables[0].Rows[i]["HBatchNo"]);
                    oTempModel.HExpenseStatusID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HExpenseStatusID"]);
                    oTempModel.HBarCode = ClsPub.isStrNull(DsTempEntry.Tables[0].Rows[i]["HBarCode"]);
                    // The columns ending in L are a second set beside HCloseMan, HRelationQty and
                    // HCloseType, and they are read the same way.
                    oTempModel.HCloseManL = ClsPub.isStrNull(DsTempEntry.Tables[0].Rows[i]["HCloseManL"]);
                    oTempModel.HRelationQtyL = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HRelationQtyL"]);
                    oTempModel.HCloseTypeL = ClsPub.isBool(DsTempEntry.Tables[0].Rows[i]["HCloseTypeL"]);
                    // HQtyBack, HBackMaterID and HBackBatchNo are read next to HQty, HMaterID and
                    // HBatchNo; nothing here checks one set against the other.
                    oTempModel.HQtyBack = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HQtyBack"]);
                    oTempModel.HBackMaterID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HBackMaterID"]);
                    oTempModel.HBackBatchNo = ClsPub.isStrNull(DsTempEntry.Tables[0].Rows[i]["HBackBatchNo"]);
                    DetailColl.Add(oTempModel);
                }
                //--取单据体2
                DataSet DsTempEntry2 = new DataSet();
                // The second detail table is filtered by the same HInterID and ordered by
                // HEntryID, like the first.
                DsTempEntry2 = oCn.RunProcReturn("Select * from Sec_ServiceBillSub1 Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sec_ServiceBillSub1");
                // If this query throws, DetailColl already holds the new bill's lines while
                // DetailColl2 and DetailEmpColl still hold the previous bill's.
                DetailColl2.Clear();
                for (int i = 0; i < DsTempEntry2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSec_ServiceBillSub1 oTempModel = new Model.ClsSec_ServiceBillSub1();
                    oTempModel.HInterID = ClsPub.isLong(DsTempEntry2.Tables[0].Rows[i]["HInterID"]);
                    oTempModel.HEntryID = ClsPub.isLong(DsTempEntry2.Tables[0].Rows[i]["HEntryID"]);
                    oTempModel.HSourceInterID = ClsPub.isLong(DsTempEntry2.Tables[0].Rows[i]["HSourceInterID"]);
                    oTempModel.HSourceEntryID = ClsPub.isLong(DsTempEntry2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oTempModel.HSourceBillType = DsTempEntry2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oTempModel.HSourceBillNo = DsTempEntry2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oTempModel.HRelationQty = ClsPub.isDoule(DsTempEntry2.Tables[0].Rows[i]["HRelationQty"]);
                    oTempModel.HRelationMoney = ClsPub.isDoule(DsTempEntry2.Tables[0].Rows[i]["HRelationMoney"]);
                    oTempModel.HCloseMan = ClsPub.isStrNull(DsTempEntry2.Tables[0].Rows[i]["HCloseMan"]);
                    oTempModel.HCloseType = ClsPub.isBool(DsTempEntry2.Tables[0].Rows[i]["HCloseType"]);
                    oTempModel.HEntryCloseDate = ClsPub.isDate(DsTempEntry2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oTempModel.HRemark = DsTempEntry2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // HMaintainID is the only column read here beyond the shared entry columns.
                    oTempModel.HMaintainID = ClsPub.isLong(DsTempEntry2.Tables[0].Rows[i]["HMaintainID"]);
                    DetailColl2.Add(oTempModel);
                }
                //--取单据体3
                DataSet DsTempEntry3 = new DataSet();
                // The third detail table uses the same HInterID filter and HEntryID order as the
                // first two.
                DsTempEntry3 = oCn.RunProcReturn("Select * from Sec_ServiceBillEmp Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sec_ServiceBillEmp");
                // Cleared only after the second list is filled, so a failure in this query leaves
                // the employee lines from the earlier call.
                DetailEmpColl.Clear();
                for (int i = 0; i < DsTempEntry3.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSec_ServiceBillEmp oTempModel = new Model.ClsSec_ServiceBillEmp();
                    oTempModel.HInterID = ClsPub.isLong(DsTempEntry3.Tables[0].Rows[i]["HInterID"]);
                    oTempModel.HEntryID = ClsPub.isLong(DsTempEntry3.Tables[0].Rows[i]["HEntryID"]);
                    oTempModel.HSourceInterID = ClsPub.isLong(DsTempEntry3.Tables[0].Rows[i]["HSourceInterID"]);
                    oTempModel.HSourceEntryID = ClsPub.isLong(DsTempEntry3.Tables[0].Rows[i]["HSourceEntryID"]);
                    oTempModel.HSourceBillType = DsTempEntry3.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oTempModel.HSourceBillNo = DsTempEntry3.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oTempModel.HRelationQty = ClsPub.isDoule(DsTempEntry3.Tables[0].Rows[i]["HRelationQty"]);
                    oTempModel.HRelationMoney = ClsPub.isDoule(DsTempEntry3.Tables[0].Rows[i]["HRelationMoney"]);
                    oTempModel.HCloseMan = ClsPub.isStrNull(DsTempEntry3.Tables[0].Rows[i]["HCloseMan"]);
                    oTempModel.HCloseType = ClsPub.isBool(DsTempEntry3.Tables[0].Rows[i]["HCloseType"]);
                    oTempModel.HEntryCloseDate = ClsPub.isDate(DsTempEntry3.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oTempModel.HRemark = DsTempEntry3.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // HEmpID is numeric, while HManagerFlag and HArea are read as text, with no
                    // check on their values.
                    oTempModel.HEmpID = ClsPub.isLong(DsTempEntry3.Tables[0].Rows[i]["HEmpID"]);
                    oTempModel.HManagerFlag = ClsPub.isStrNull(DsTempEntry3.Tables[0].Rows[i]["HManagerFlag"]);
                    oTempModel.HArea = ClsPub.isStrNull(DsTempEntry3.Tables[0].Rows[i]["HArea"]);
                    DetailEmpColl.Add(oTempModel);
                }

                //--数据提供完毕
                sReturn = "显示单据成功！";
                // Success is reported through both the return value and sReturn, and only after
                // all three lists are filled.
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                // Rethrowing means callers must catch errors, and sReturn already holds the
                // exception message when they do.
                throw E;
            }

        }
    }
}
