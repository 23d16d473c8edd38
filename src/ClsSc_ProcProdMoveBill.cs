/*
 * Loads one in-process product transfer bill from the database into this object, and can prefill
 * its entries from a process plan. ShowBill reads the Sc_ProcProdMoveBillMain header row into
 * omodel and the matching Sc_ProcProdMoveBillSub rows into DetailColl. GetNextProcessPlan instead
 * reads the following entry of a process plan from a view and replaces DetailColl with one entry
 * built from it. Both methods write into the shared omodel and DetailColl fields, so whichever ran
 * last decides what they hold. The connection oCn and the key fields set in the constructor are
 * inherited from the base bill class.
 */
using System;
using System.Data;
using Pub_Class;
using Model;
using System.Collections.Generic;
namespace DAL
{
    /// <summary>
    /// 在制品转移单
    /// </summary>
    public class ClsSc_ProcProdMoveBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill. ShowBill overwrites its fields in place, while GetNextProcessPlan
        /// changes only HInProcID, so the other fields keep their earlier values.
        /// </summary>
        public ClsSc_ProcProdMoveBillMain omodel ;  //在制品转移单单据信息
        /// <summary>
        /// Entry lines of the bill; both loading methods clear it before they add rows.
        /// </summary>
        public List<ClsSc_ProcProdMoveBillSub> DetailColl; //在制品转移单单据信息集合

        public ClsSc_ProcProdMoveBill()
        {
            // Creating both containers here lets the loading methods assign fields and call Clear
            // without null checks.
            omodel = new Model.ClsSc_ProcProdMoveBillMain();
            DetailColl = new List<ClsSc_ProcProdMoveBillSub>();
            MvarItemKeySub = "Sc_ProcProdMoveBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Main and entry table names are kept in inherited fields and match the tables
            // ShowBill queries.
            MvarItemKey = "Sc_ProcProdMoveBillMain";
            MvarReportTitle = "在制品转移单";
            BillType = "3771";
        }
        /// <summary>
        /// The finalizer only drops the reference to the entry list.
        /// </summary>
        ~ClsSc_ProcProdMoveBill()
        {
            DetailColl = null;

        }

        #region//显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Sc_ProcProdMoveBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcProdMoveBillMain");
                // A missing header returns false before anything is assigned, so omodel and
                // DetailColl keep whatever an earlier call loaded.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Each header column goes through the ClsPub conversion that matches its model
                // field type. HDate goes through isDate, while the audit dates such as HCheckDate
                // and HMakeDate stay strings.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HOutProcID = ClsPub.isLong(ds.Tables[0].Rows[0]["HOutProcID"]);
                omodel.HInProcID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInProcID"]);
                omodel.HBacker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBackDate"]);
                omodel.HChecker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HMaker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDater = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDater"]);
                omodel.HUpDateDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseMan"]);
                omodel.HCloseDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseDate"]);
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteMan"]);
                omodel.HDeleteDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteDate"]);



                // Entries come from a second query ordered by HEntryID, so DetailColl follows
                // entry order; a header with no entries gives an empty list.
                DataSet dsEntry = oCn.RunProcReturn("Select * from Sc_ProcProdMoveBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcProdMoveBillSub");
                #region//处理单据分录信息
                // Clearing first drops the entries of a previously shown bill.
                DetailColl.Clear();
                for (int i = 0; i < dsEntry.Tables[0].Rows.Count; i++)
                {
                    ClsSc_ProcProdMoveBillSub om = new ClsSc_ProcProdMoveBillSub();
                    om.HInterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HInterID"]);
                    om.HEntryID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HEntryID"]);
                    om.HOutProcPlanBillNo = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HOutProcPlanBillNo"]));
                    om.HOutProcPlanInterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HOutProcPlanInterID"]);
                    om.HOutProcPlanEntryID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HOutProcPlanEntryID"]);
                    om.HInProcPlanBillNo = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HInProcPlanBillNo"]));
                    om.HInProcPlanInterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HInProcPlanInterID"]);
                    om.HInProcPlanEntryID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HInProcPlanEntryID"]);
                    om.HMaterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HMaterID"]);
                    om.HUnitID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HUnitID"]);
                    om.HBatchNo = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HBatchNo"]));
                    om.HOutCenterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HOutCenterID"]);
                    om.HInCenterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HInCenterID"]);
                    om.HOutSourceID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HOutSourceID"]);
                    om.HInSourceID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HInSourceID"]);
                    om.HOutEmpID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HOutEmpID"]);
                    om.HInEmpID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HInEmpID"]);
                    om.HQty = ClsPub.isDoule(dsEntry.Tables[0].Rows[i]["HQty"]);
                    om.HMoveType = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HMoveType"]));
                    om.HSeOrderInterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HSeOrderInterID"]);
                    om.HSeOrderEntryID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    om.HSeOrderBillNo = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HSeOrderBillNo"]));
                    om.HICMOBillNo = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HICMOBillNo"]));
                    om.HICMOInterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HICMOInterID"]);
                    om.HCloseMan = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HCloseMan"]));
                    om.HEntryCloseDate = ClsPub.isDate(dsEntry.Tables[0].Rows[i]["HEntryCloseDate"]);
                    om.HCloseType = ClsPub.isBool(dsEntry.Tables[0].Rows[i]["HCloseType"]);
                    om.HRemark = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HRemark"]));
                    om.HSourceInterID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HSourceInterID"]);
                    om.HSourceEntryID = ClsPub.isLong(dsEntry.Tables[0].Rows[i]["HSourceEntryID"]);
                    om.HSourceBillNo = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HSourceBillNo"]));
                    om.HSourceBillType = (ClsPub.isStrNull(dsEntry.Tables[0].Rows[i]["HSourceBillType"]));
                    om.HRelationQty = ClsPub.isDoule(dsEntry.Tables[0].Rows[i]["HRelationQty"]);
                    om.HRelationMoney = ClsPub.isDoule(dsEntry.Tables[0].Rows[i]["HRelationMoney"]);
                    DetailColl.Add(om);//集合
                }
                #endregion


                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception Err)
            {
                // The message is handed back through sReturn and the exception is rethrown, so on
                // this path the caller gets both the text and the exception, not a false result.
                sReturn = Err.Message;
                throw (Err);
            }
        }
        #endregion
        #region ====根据单据内码返回下张单据数据==============
        /// <summary>
        /// 根据单据内码返回下张单据数据
        /// </summary>
        /// <param name="HMainID">单据内码</param>
        /// <param name="HSubID">分录内码</param>
        /// <param name="sReturn"></param>
        /// <returns>返回false则表示无下张单据</returns>
        public bool GetNextProcessPlan(long HMainID,long HSubID, ref string sReturn)
        {
            // Selects the first view row of the same plan (hmainid) whose hsubid is greater than
            // the one given, ordered by hsubid. For entries 10, 20 and 30 and HSubID 10, this
            // returns the row for 20; for HSubID 30, it returns nothing.
            DataSet ds = oCn.RunProcReturn("Select top 1 * from h_v_Sc_ProcessPlanList where hmainid=" + HMainID.ToString() + " and hsubid>" + HSubID.ToString() + " order by hsubid ", "h_v_Sc_ProcessPlanList");
            // When there is no later entry, the method returns false and leaves omodel and
            // DetailColl unchanged. Unlike ShowBill, this method has no catch, so query errors
            // reach the caller directly.
            if (ds.Tables[0].Rows.Count == 0)
            {
                sReturn = "单据未找到！";
                return false;
            }
            // The next entry's process becomes the bill's incoming process; the outgoing header
            // fields keep their values.
            omodel.HInProcID = ClsPub.isLong(ds.Tables[0].Rows[0]["hprocid"]);
            DetailColl.Clear();
            // Top 1 limits this loop to one pass, so DetailColl ends with a single entry.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ClsSc_ProcProdMoveBillSub om = new ClsSc_ProcProdMoveBillSub();
                // Only the incoming plan, center and source fields are filled; the entry's other
                // fields keep the defaults of a new ClsSc_ProcProdMoveBillSub.
                om.HInProcPlanBillNo =(ClsPub.isStrNull(ds.Tables[0].Rows[i]["工序计划单号"]));
                om.HInProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["hmainid"]);
                om.HInProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["hsubid"]);
                om.HInCenterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCenterID"]);
                om.HInSourceID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceID"]);
                DetailColl.Add(om);
            }
            return true;
        }
        #endregion
    }
}
