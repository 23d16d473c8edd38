/*
 * Loads one bill, identified by its HInterID, from three tables into memory. The header row of
 * Pay_GroupBalBillMain goes into omodel, the line rows of Pay_GroupBalBillSub into DetailColl, and
 * the per-employee rows of Pay_GroupBalBillEmp into DetailEmpColl. ShowBill runs the header query
 * first and stops with false when it finds nothing, so the two detail queries only run for a bill
 * that exists. The constructor points the base-class keys at the same table names the queries
 * read, and sets the bill type codes. Callers should read the three public members only after
 * ShowBill has returned true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 工资结算单班组
    /// </summary>
    public class ClsPay_GroupBalBill : ClsXt_BaseBill
    {
      
        /// <summary>
        /// Header of the last bill loaded. ShowBill overwrites its fields in place and never
        /// replaces the object, so a reference a caller already holds sees the new values. After a
        /// not-found result it still holds the previous bill's values.
        /// </summary>
        public ClsPay_GroupBalBillMain omodel = new ClsPay_GroupBalBillMain();
        /// <summary>
        /// Line rows of the loaded bill in HEntryID order. ShowBill clears the list before filling
        /// it, so loading the same bill twice does not double the rows.
        /// </summary>
        public List<Model.ClsPay_GroupBalBillSub> DetailColl = new List<Model.ClsPay_GroupBalBillSub>();
        /// <summary>
        /// Per-employee rows of the loaded bill: employee, share rate, times, days and money. They
        /// are also ordered by HEntryID and cleared before each load.
        /// </summary>
        public List<Model.ClsPay_GroupBalBillEmp> DetailEmpColl = new List<Model.ClsPay_GroupBalBillEmp>();
        /// <summary>
        /// Sets MvarItemKey, MvarItemKeySub and MvarItemKeySub2 to the three table names ShowBill
        /// queries. The third and fourth sub keys stay empty, matching the two detail tables read
        /// here. The bill type and the sub type get the same code.
        /// </summary>
        public ClsPay_GroupBalBill()
        {
            MvarItemKeySub = "Pay_GroupBalBillSub";
            MvarItemKeySub2 = "Pay_GroupBalBillEmp";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_GroupBalBillMain";
            MvarReportTitle = "工资结算单（班组）";
            BillType = "2202";
            HBillSubType = "2202";
        }
        ~ClsPay_GroupBalBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 显示信息
        /// </summary>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is written into the SQL text as a number, so key 1001 gives Where
                // HInterID=1001. Only row 0 of the result is used below.
                DataSet ds = oCn.RunProcReturn("Select * from Pay_GroupBalBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_GroupBalBillMain");
                // This check runs before any field of omodel is set, so a miss leaves omodel and
                // both lists exactly as the previous load left them.
                if (ds.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

                #region //主表
                // Fields passed through ClsPub helpers get typed values. Fields read with
                // ToString().Trim() stay strings, and a database null becomes an empty string,
                // because DBNull.ToString() returns an empty string.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Audit dates such as HBackDate, HCheckDate and HMakeDate are kept as trimmed
                // strings here, while HDate goes through isDate.
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Columns specific to this bill: group, department, pay type, subsidy, deduction
                // and the totals HSumMoney and HPayMoney. The totals are taken as stored and are
                // not recomputed from the detail rows.
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HPayType = ClsPub.isLong(ds.Tables[0].Rows[0]["HPayType"]);
                omodel.HOtherSubsidy = ClsPub.isDoule(ds.Tables[0].Rows[0]["HOtherSubsidy"]);
                omodel.HOtherDeduct = ClsPub.isDoule(ds.Tables[0].Rows[0]["HOtherDeduct"]);
                omodel.HSumMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HPayMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPayMoney"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                #endregion
                #region //子表
                // Uses the same key as the header query. Ordering by HEntryID makes list position
                // follow entry order.
                DataSet DataSetSub = oCn.RunProcReturn("Select * from Pay_GroupBalBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Pay_GroupBalBillSub");
                // Cleared only after the header was found, so a failed lookup never empties the
                // list.
                DetailColl.Clear();
                for (int i = 0; i < DataSetSub.Tables[0].Rows.Count; i++)
                {
                    ClsPay_GroupBalBillSub pSub = new ClsPay_GroupBalBillSub();
                    pSub.HInterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HInterID"]);
                    pSub.HEntryID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HEntryID"]);
                    // Source bill links (inter ID, entry ID, type and number) are copied as
                    // stored.
                    pSub.HSourceInterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HSourceInterID"]);
                    pSub.HSourceEntryID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    pSub.HSourceBillType = DataSetSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    pSub.HSourceBillNo = DataSetSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    pSub.HRelationQty = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HRelationQty"]);
                    pSub.HRelationMoney = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HRelationMoney"]);
                    pSub.HCloseMan = ClsPub.isStrNull(DataSetSub.Tables[0].Rows[i]["HCloseMan"]);
                    pSub.HCloseType = ClsPub.isBool(DataSetSub.Tables[0].Rows[i]["HCloseType"]);
                    pSub.HEntryCloseDate = ClsPub.isDate(DataSetSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    pSub.HRemark = DataSetSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    pSub.HMaterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HMaterID"]);
                    pSub.HUnitID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HUnitID"]);
                    pSub.HProcID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HProcID"]);
                    pSub.HSourceID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HSourceID"]);
                    pSub.HTimes = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HTimes"]);
                    pSub.HQty = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HQty"]);
                    pSub.HPrice = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HPrice"]);
                    pSub.HMoney = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HMoney"]);
                    // Production order, process report and process plan links are copied as
                    // stored, with the IDs and the bill numbers kept side by side.
                    pSub.HICMOInterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HICMOInterID"]);
                    pSub.HICMOBillNo = ClsPub.isStrNull(DataSetSub.Tables[0].Rows[i]["HICMOBillNo"]);
                    pSub.HProcReportInterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HProcReportInterID"]);
                    pSub.HProcReportEntryID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HProcReportEntryID"]);
                    pSub.HProcReportBillNo = ClsPub.isStrNull(DataSetSub.Tables[0].Rows[i]["HProcReportBillNo"]);
                    pSub.HProcPlanInterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HProcPlanInterID"]);
                    pSub.HProcPlanEntryID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    pSub.HProcPlanBillNo = ClsPub.isStrNull(DataSetSub.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    pSub.HSqty = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HSqty"]);
                   
                    this.DetailColl.Add(pSub);
                }
                #endregion
                #region //员工工资明细
                DataSet DataSetEmp = new DataSet();
                // Same key and HEntryID ordering as the line query. These rows are read after the
                // line rows are loaded.
                DataSetEmp = oCn.RunProcReturn("Select * from Pay_GroupBalBillEmp Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Pay_GroupBalBillMain");
                DetailEmpColl.Clear();
                for (int i = 0; i < DataSetEmp.Tables[0].Rows.Count; i++)
                {
                    ClsPay_GroupBalBillEmp pSubEmp = new ClsPay_GroupBalBillEmp();
                    pSubEmp.HInterID = ClsPub.isLong(DataSetEmp.Tables[0].Rows[i]["HInterID"]);
                    pSubEmp.HEntryID = ClsPub.isLong(DataSetEmp.Tables[0].Rows[i]["HEntryID"]);
                    pSubEmp.HSourceInterID = ClsPub.isLong(DataSetEmp.Tables[0].Rows[i]["HSourceInterID"]);
                    pSubEmp.HSourceEntryID = ClsPub.isLong(DataSetEmp.Tables[0].Rows[i]["HSourceEntryID"]);
                    pSubEmp.HSourceBillType = DataSetEmp.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    pSubEmp.HSourceBillNo = DataSetEmp.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    pSubEmp.HRelationQty = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HRelationQty"]);
                    pSubEmp.HRelationMoney = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HRelationMoney"]);
                    pSubEmp.HCloseMan = ClsPub.isStrNull(DataSetEmp.Tables[0].Rows[i]["HCloseMan"]);
                    pSubEmp.HCloseType = ClsPub.isBool(DataSetEmp.Tables[0].Rows[i]["HCloseType"]);
                    pSubEmp.HEntryCloseDate = ClsPub.isDate(DataSetEmp.Tables[0].Rows[i]["HEntryCloseDate"]);
                    pSubEmp.HRemark = DataSetEmp.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // Employee figures are taken as stored: HEmpRate, base, overtime and leave
                    // hours and days, then money, subsidy, deduction and HYf.
                    pSubEmp.HEmpID = ClsPub.isLong(DataSetEmp.Tables[0].Rows[i]["HEmpID"]);
                    pSubEmp.HCTPrjID = ClsPub.isLong(DataSetEmp.Tables[0].Rows[i]["HCTPrjID"]);
                    pSubEmp.HEmpRate = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HEmpRate"]);
                    pSubEmp.HBaseTimes = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HBaseTimes"]);
                    pSubEmp.HOverTimes = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HOverTimes"]);
                    pSubEmp.HLeaveTimes = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HLeaveTimes"]);
                    pSubEmp.HBaseDays = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HBaseDays"]);
                    pSubEmp.HOverDays = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HOverDays"]);
                    pSubEmp.HLeaveDays = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HLeaveDays"]);
                    pSubEmp.HMoney = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HMoney"]);
                    pSubEmp.HOtherSubsidy = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HOtherSubsidy"]);
                    pSubEmp.HOtherDeduct = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HOtherDeduct"]);
                    pSubEmp.HYf = ClsPub.isDoule(DataSetEmp.Tables[0].Rows[i]["HYf"]);
                    // HIsPay and HAvgFlag become booleans through ClsPub.isBool.
                    pSubEmp.HIsPay = ClsPub.isBool(DataSetEmp.Tables[0].Rows[i]["HIsPay"]);
                    pSubEmp.HAvgFlag = ClsPub.isBool(DataSetEmp.Tables[0].Rows[i]["HAvgFlag"]);
                    this.DetailEmpColl.Add(pSubEmp);
                }
                #endregion
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the caller's variable already holds the exception
                // message when the rethrown exception reaches the caller.
                sReturn = ex.Message;
                throw ex;
            }
        }
        
    }
}
