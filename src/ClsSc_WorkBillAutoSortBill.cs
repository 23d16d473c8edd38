/*
 * Keeps a batch of scheduled dispatch rows in memory and moves it to and from the
 * Sc_WorkBillAutoSortBillMain and Sc_WorkBillAutoSortBillSub tables through the oCn connection
 * inherited from ClsXt_BaseBill. A batch is the set of main rows sharing one HRelationInterID, and
 * each main row owns dated plan lines joined to it by HInterID. AddBill writes MainColl and
 * DetailColl in one transaction. The Show methods do the reverse: they read the
 * h_v_Sc_WorkBillAutoSortBillMain views and the line table back into MainColl, Main2Coll and
 * DetailColl, which callers then read. The other methods run single queries or stored procedures
 * for batch keys, quantities, work-order status and the HHangUp flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// The collections below are public and shared by the write and read methods. Each Show call
    /// clears and refills MainColl and DetailColl, so anything staged there for AddBill must be
    /// written before any Show method runs.
    /// </summary>
    public class ClsSc_WorkBillAutoSortBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Public batch key. AddBill takes a parameter of the same name, which hides this field
        /// inside that method, so setting only this field does not change what AddBill writes.
        /// </summary>
        public  long HRelationInterID;
        /// <summary>
        /// Single main-row instance. The loops in AddBill and in the Show methods declare locals
        /// named omodel, which hide this field inside those loops.
        /// </summary>
        public ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();
        /// <summary>
        /// Main rows of the current batch: the input of AddBill and the output of every Show
        /// method. In ShowBillByProc it holds one entry per distinct work-order row rather than one
        /// entry per main row.
        /// </summary>
        public List<ClsSc_WorkBillAutoSortBillMain> MainColl = new List<ClsSc_WorkBillAutoSortBillMain>();
        /// <summary>
        /// Process-level rows, cleared and filled only by ShowBillByProc: one entry per main row of
        /// the batch, carrying the HInterID, process, source and process-plan keys that MainColl
        /// lacks in that method.
        /// </summary>
        public List<ClsSc_WorkBillAutoSortBillMain> Main2Coll = new List<ClsSc_WorkBillAutoSortBillMain>();
        /// <summary>
        /// Plan lines of the batch, linked to their main row by HInterID. AddBill inserts only the
        /// lines whose HInterID matches an entry of MainColl.
        /// </summary>
        public List<ClsSc_WorkBillAutoSortBillSub> DetailColl = new List<ClsSc_WorkBillAutoSortBillSub>();
        public List<ClsSc_WorkBillAutoSortBillMain> MainICMOColl = new List<ClsSc_WorkBillAutoSortBillMain>();
        /// <summary>
        /// Sets the keys the base class works with. MvarItemKey and MvarItemKeySub name the main
        /// and line tables, and the three extra line keys are left empty. BillType and HBillSubType
        /// are the values AddBill writes into every main row.
        /// </summary>
        public ClsSc_WorkBillAutoSortBill()
        {
            this.MvarItemKeySub = "Sc_WorkBillAutoSortBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_WorkBillAutoSortBillMain";
            this.MvarReportTitle = "排程派工单";

            this.BillType = "3749";   //单据级类型表的ID
            // The sub type is a single space, not an empty string, and AddBill writes it unchanged
            // inside quotes.
            this.HBillSubType=" ";   //子单据类型
        }
        ~ClsSc_WorkBillAutoSortBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. For example, a'b becomes a''b, so the built text 'a''b' is
        /// read by SQL Server as a'b. Only string values pass through here; numbers are
        /// concatenated directly and dates are formatted by the caller.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        public override  bool  ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                this.oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 新增单据数据(返回 单据主键临时号)
        /// </summary>
        /// <returns></returns>
        public bool AddBill(long sDeptID, long HRelationInterID, ref string sReturn)
        {
            // Writes the whole staged batch inside one transaction on oCn: for each entry of
            // MainColl, one main row followed by its plan lines. The HRelationInterID argument,
            // not each model's own value, is written into every main row and every line, so the
            // caller chooses the batch key. If MainColl is empty, the transaction is opened and
            // committed with nothing inserted, and true is returned.
            try
            {
                long HICMOInterID = 0;
                // The transaction opens before the first insert and commits only after the last
                // one. A failure on any row therefore undoes every row already written for the
                // batch.
                this.oCn.BeginTran();

                // Main rows are written in MainColl order, and each model's own HInterID is the
                // key for both its row and its lines. If two entries share an HInterID, the
                // matching lines are inserted under each of them.
                foreach (ClsSc_WorkBillAutoSortBillMain MainModel in this.MainColl)
                {
                    // The column list and the value list follow the same order, one value per
                    // column. Strings go through SqlText inside quotes. HMaker is the current user
                    // name and HMakeDate is the server's getdate(). The plan, last and
                    // order-commit dates are written with ToShortDateString, so only the date part
                    // is kept, in the current culture's format. The HKTQ and HLocked flags become
                    // 1 or 0. Horderlev passes through isStrNull before escaping. For example,
                    // HLocked true and HKTQ false put 1 and 0 in their positions.
                    this.oCn.RunProc("Insert Into Sc_WorkBillAutoSortBillMain  "
                        + "( HBillType,HBillSubType,HInterID,HBillNo,HDate,HMaker,HMakeDate,HYear,HPeriod,HRemark, "
                        + "HICMOStatus,HDeptID,HDeptNumber,HMaterID,HMaterNumber,HSourceID,HSourceNumber,HUnitID,HUnitNumber,HWorkerID,HWorkerNumber, "
                        + "HGroupID,HGroupNumber,HYX,HWorkQty,HWorkTimes,HReadyQty,HPlanBeginDate,HPlanEndDate,HLastBeginDate,HLastEndDate, "
                        + "HPlanQty,HProcID,HProdTimes,HRelationQty,HKTQ,HOrderNeedQty,HReadyTimes,HSourceInterID,HSourceEntryID, "
                        + "HSourceBillNo,HSourceBillType,HICMOInterID,HICMOBillNo,HOrderCommitDate,HProcPlanInterID,HProcPlanEntryID, "
                        + "HProcPlanBillNo,HSeOrderBillNo,HSeOrderInterID,HSeOrderEntryID,HRelationInterID,HSplitPlanQty,HSplitRelationQty, "
                        + "HSplitNO,HLocked ,HSourceQty,HWorkShopID,HOrderLev) "
                        + " values("
                        + "'" + SqlText(this.BillType) + "'" + ",'" + SqlText(this.HBillSubType) + "'" + ","
                        + MainModel.HInterID + "," + "'" + SqlText(MainModel.HBillNo) + "'" + "," + "'" + MainModel.HDate + "'" + "," + "'" + SqlText(ClsPub.CurUserName) + "'" + ",getdate()" + "," + MainModel.HYear + "," + MainModel.HPeriod + "," + "'" + SqlText(MainModel.HRemark) + "'" + ","
                        + MainModel.HICMOStatus + "," + MainModel.HDeptID + "," + "'" + SqlText(MainModel.HDeptNumber) + "'" + "," + MainModel.HMaterID + "," + "'" + SqlText(MainModel.HMaterNumber) + "'" + "," + MainModel.HSourceID + "," + "'" + SqlText(MainModel.HSourceNumber) + "'" + "," + MainModel.HUnitID + "," + "'" + SqlText(MainModel.HUnitNumber) + "'" + "," + MainModel.HWorkerID + "," + "'" + SqlText(MainModel.HWorkerNumber) + "'" + ","
                        + MainModel.HGroupID + "," + "'" + SqlText(MainModel.HGroupNumber) + "'" + "," + "'" + SqlText(MainModel.HYX) + "'" + "," + MainModel.HWorkQty + "," + MainModel.HWorkTimes + "," + MainModel.HReadyQty + "," + "'" + MainModel.HPlanBeginDate.ToShortDateString() + "'" + "," + "'" + MainModel.HPlanEndDate.ToShortDateString() + "'" + "," + "'" + MainModel.HLastBeginDate.ToShortDateString() + "'" + "," + "'" + MainModel.HLastEndDate.ToShortDateString() + "'" + ","
                        + MainModel.HPlanQty + "," + MainModel.HProcID + "," + MainModel.HProdTimes + "," + MainModel.HRelationQty + "," + Convert.ToString(MainModel.HKTQ ? 1 : 0) + "," + MainModel.HOrderNeedQty + "," + MainModel.HReadyTimes + "," + MainModel.HSourceInterID + "," + MainModel.HSourceEntryID + ","
                        + "'" + SqlText(MainModel.HSourceBillNo) + "'" + "," + "'" + SqlText(MainModel.HSourceBillType) + "'" + "," + MainModel.HICMOInterID + "," + "'" + SqlText(MainModel.HICMOBillNo) + "'" + "," + "'" + MainModel.HOrderCommitDate.ToShortDateString() + "'" + "," + MainModel.HProcPlanInterID + "," + MainModel.HProcPlanEntryID + ","
                        + "'" + SqlText(MainModel.HProcPlanBillNo) + "'" + "," + "'" + SqlText(MainModel.HSeOrderBillNo) + "'" + "," + MainModel.HSeOrderInterID + "," + MainModel.HSeOrderEntryID + "," + HRelationInterID + "," + MainModel.HSplitPlanQty + "," + MainModel.HSplitRelationQty + ","
                        + "'" + SqlText(MainModel.HSplitNO) + "'" + "," + Convert.ToString(MainModel.HLocked ? 1 : 0) + "," + MainModel.HSourceQty + "," + MainModel.HWorkShopID + ",'" + SqlText(ClsPub.isStrNull((object)MainModel.Horderlev)) + "') ");
                 HICMOInterID = MainModel.HInterID;
                    // Only the plan lines whose HInterID is this main row's HInterID are written
                    // under it, with the HRelationInterID argument; the line's own
                    // HRelationInterID is not used.
                    foreach (ClsSc_WorkBillAutoSortBillSub omodel in this.DetailColl.Where(d => d.HInterID == MainModel.HInterID))
                    {
                        // Each line is written with its main row's HInterID and its own HEntryID,
                        // so the pair identifies the line within its main row. HMasterDate and
                        // HDate keep only the date part, while HBTimes and HETimes go through
                        // ClsPub.isDate before being quoted.
                        this.oCn.RunProc("Insert into Sc_WorkBillAutoSortBillSub  "
                                + "(HInterID,HEntryID,HLocked,HMasterDate,HDate,HQty,HTimes,HUseTimes,HStatusTag,HiForeColor,HiBackColor,HRemark,HRelationInterID,HBTimes,HETimes,HInStockDays) "
                                + " values("
                                + MainModel.HInterID + "," + omodel.HEntryID + "," + Convert.ToString(omodel.HLocked ? 1 : 0) + "," + "'" + omodel.HMasterDate.ToShortDateString() + "'" + "," + "'" + omodel.HDate.ToShortDateString() + "'" + "," + omodel.HQty + "," + omodel.HTimes + "," + omodel.HUseTimes + "," + omodel.HStatusTag + "," + omodel.HiForeColor + "," + omodel.HiBackColor + ","
                                + "'" + SqlText(omodel.HRemark) + "'" + "," + HRelationInterID + ",'" + ClsPub.isDate(omodel.HBTimes) + "','" + ClsPub.isDate(omodel.HETimes) + "'," + omodel.HInStockDays + ") ");
                    }
                }
                // The success message is set before Commit; if Commit throws, the catch below
                // replaces it with the error text.
                sReturn = "新增单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // On any failure, the error text goes to sReturn, the whole transaction is rolled
                // back and the exception is rethrown. The caller therefore receives the exception
                // rather than a false return.
                sReturn = e.Message;
                this.oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 显示以ID为KEY的单据
        /// </summary>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            DataSet ua;

            //'有条件的SQL语句
            try
            {
                // Loads one batch by its key. lngBillKey is matched against HRelationInterID, not
                // a single row's HInterID, so the result can hold several main rows. Rows with a
                // non-empty HDeleteMan are skipped.
                ua = oCn.RunProcReturn("Select * from h_v_Sc_WorkBillAutoSortBillMain Where HDeleteMan=''" + " and HRelationInterID=" + lngBillKey, "Sc_WorkBillAutoSortBillMain");
                // An empty result is reported through sReturn and a false return, not through an
                // exception.
                if (ua.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // MainColl and DetailColl are cleared only after the query has found rows. A batch
                // that is not found leaves their previous contents in place.
                this.MainColl.Clear();
                DetailColl.Clear();

                // Each view row becomes one main model. Numbers, dates and flags go through the
                // ClsPub converters, while the audit fields (maker, updater, backer, checker,
                // closer, deleter and their dates) are kept as trimmed strings.
                for (int i = 0; i < ua.Tables[0].Rows.Count; i++)
                {
                    ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();

                    omodel.HInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HInterID"]);
                    omodel.HBillNo = ua.Tables[0].Rows[i]["HBillNo"].ToString().Trim();
                    omodel.HDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HDate"]);
                    omodel.HYear = ClsPub.isLong(ua.Tables[0].Rows[i]["HYear"]);
                    omodel.HPeriod = ClsPub.isLong(ua.Tables[0].Rows[i]["HPeriod"]);
                    omodel.HCheckItemNowID = ClsPub.isLong(ua.Tables[0].Rows[i]["HCheckItemNowID"]);
                    omodel.HCheckItemNextID = ClsPub.isLong(ua.Tables[0].Rows[i]["HCheckItemNextID"]);
                    omodel.HCheckFlowID = ClsPub.isLong(ua.Tables[0].Rows[i]["HCheckFlowID"]);
                    omodel.HRemark = ua.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HBillStatus = ClsPub.isInt(ua.Tables[0].Rows[i]["HBillStatus"]);
                    omodel.HBillType = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HBillType"]);
                    omodel.HBillSubType = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HBillSubType"]);
                    omodel.HMaker = ua.Tables[0].Rows[i]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = ua.Tables[0].Rows[i]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = ua.Tables[0].Rows[i]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = ua.Tables[0].Rows[i]["HUpDater"].ToString().Trim();
                    omodel.HBackDate = ua.Tables[0].Rows[i]["HBackDate"].ToString().Trim();
                    omodel.HBacker = ua.Tables[0].Rows[i]["HBacker"].ToString().Trim();
                    omodel.HCheckDate = ua.Tables[0].Rows[i]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = ua.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    omodel.HCloseDate = ua.Tables[0].Rows[i]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = ua.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    omodel.HDeleteDate = ua.Tables[0].Rows[i]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = ua.Tables[0].Rows[i]["HDeleteMan"].ToString().Trim();
                    omodel.HICMOStatus = ClsPub.isLong(ua.Tables[0].Rows[i]["HICMOStatus"]);
                    omodel.HDeptID = ClsPub.isLong(ua.Tables[0].Rows[i]["HDeptID"]);
                    omodel.HDeptNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HDeptNumber"]);
                    omodel.HMaterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HMaterNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HMaterNumber"]);
                    omodel.HSourceID = ClsPub.isLong(ua.Tables[0].Rows[i]["HSourceID"]);
                    omodel.HSourceNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSourceNumber"]);
                    omodel.HUnitID = ClsPub.isLong(ua.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HUnitNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HUnitNumber"]);
                    omodel.HWorkerID = ClsPub.isLong(ua.Tables[0].Rows[i]["HWorkerID"]);
                    omodel.HWorkerNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HWorkerNumber"]);
                    omodel.HGroupID = ClsPub.isLong(ua.Tables[0].Rows[i]["HGroupID"]);
                    omodel.HGroupNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HGroupNumber"]);
                    omodel.HYX = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HYX"]);
                    // HSourceQty is read here but not in ShowBillByICMO, which otherwise maps the
                    // same main columns.
                    omodel.HSourceQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HSourceQty"]);
                    omodel.HWorkQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HWorkQty"]);
                    omodel.HWorkTimes = ClsPub.isDoule(ua.Tables[0].Rows[i]["HWorkTimes"]);
                    omodel.HReadyQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HReadyQty"]);
                    omodel.HPlanBeginDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HLastBeginDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HLastBeginDate"]);
                    omodel.HLastEndDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HLastEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HProcID = ClsPub.isLong(ua.Tables[0].Rows[i]["HProcID"]);
                    omodel.HProdTimes = ClsPub.isDoule(ua.Tables[0].Rows[i]["HProdTimes"]);
                    omodel.HRelationQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HRelationQty"]);
                    omodel.HKTQ = ClsPub.isBool(ua.Tables[0].Rows[i]["HKTQ"]);
                    omodel.HReadyTimes = ClsPub.isDoule(ua.Tables[0].Rows[i]["HReadyTimes"]);
                    omodel.HOrderNeedQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HOrderNeedQty"]);
                    omodel.HSourceInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel.HSourceEntryID = ClsPub.isLong(ua.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel.HSourceBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSourceBillType"]);
                    omodel.HICMOInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HICMOInterID"]);
                    omodel.HICMOBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodel.HOrderCommitDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HOrderCommitDate"]);
                    omodel.HProcPlanInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HProcPlanInterID"]);
                    omodel.HProcPlanEntryID = ClsPub.isLong(ua.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    omodel.HProcPlanBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel.HSeOrderInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodel.HSeOrderEntryID = ClsPub.isLong(ua.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    // The row's own HRelationInterID is kept; because of the filter in the query
                    // it equals lngBillKey for every row.
                    omodel.HRelationInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HRelationInterID"]);
                    omodel.HSplitPlanQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HSplitPlanQty"]);
                    omodel.HSplitRelationQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HSplitRelationQty"]);
                    omodel.HSplitNO = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSplitNO"]);
                    omodel.HLocked = ClsPub.isBool(ua.Tables[0].Rows[i]["HLocked"]);

                    // Plan lines are read per main row in HEntryID order and added to DetailColl,
                    // so after the loop it holds the lines of every main row of the batch.
                    DataSet uaSub = oCn.RunProcReturn("Select * from Sc_WorkBillAutoSortBillSub Where HInterID=" + omodel.HInterID + " order by HEntryID ", "Sc_WorkBillAutoSortBillSub");

                    for (int j = 0; j <= uaSub.Tables[0].Rows.Count - 1; ++j)
                    {
                        // This line copy reads neither HBTimes nor HETimes, so both keep their
                        // model defaults here. ShowBillByProc and ShowBillByProc_t do read them.
                        ClsSc_WorkBillAutoSortBillSub omodelSub = new ClsSc_WorkBillAutoSortBillSub();
                        omodelSub.HInterID = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HInterID"]);
                        omodelSub.HEntryID = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HEntryID"]);
                        omodelSub.HCloseMan = ClsPub.isStrNull(uaSub.Tables[0].Rows[j]["HCloseMan"]);
                        omodelSub.HCloseType = ClsPub.isBool(uaSub.Tables[0].Rows[j]["HCloseType"]);
                        omodelSub.HRemark = uaSub.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                        omodelSub.HLocked = ClsPub.isBool(uaSub.Tables[0].Rows[j]["HLocked"]);
                        omodelSub.HMasterDate = ClsPub.isDate(uaSub.Tables[0].Rows[j]["HMasterDate"]);
                        omodelSub.HDate = ClsPub.isDate(uaSub.Tables[0].Rows[j]["HDate"]);
                        omodelSub.HQty = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HQty"]);
                        omodelSub.HTimes = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HTimes"]);
                        omodelSub.HUseTimes = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HUseTimes"]);
                        omodelSub.HStatusTag = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HStatusTag"]);
                        omodelSub.HiForeColor = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HiForeColor"]);
                        omodelSub.HiBackColor = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HiBackColor"]);
                        omodelSub.HRelationInterID = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HRelationInterID"]);
                        DetailColl.Add(omodelSub);
                    }
                    // The main model is added after its lines have gone into DetailColl, so
                    // MainColl keeps the view's row order.
                    MainColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // A failure here becomes a false return with the error text and is not rethrown.
                // Because the collections were cleared earlier, they may be left partly filled.
                sReturn = e.Message;
                return false;
            }
        }
        /// <summary>
        /// 显示指定工单的预排信息
        /// </summary>
        /// <returns></returns>
        public bool ShowBillByICMO(long lngBillKey, ref string sReturn)
        {
            DataSet ua;

            //'有条件的SQL语句
            try
            {
                // Does the same load as ShowBill but reads the
                // h_v_Sc_WorkBillAutoSortBillMain_ICMO view. It uses the same batch-key filter and
                // the same empty HDeleteMan rule.
                ua = oCn.RunProcReturn("Select * from h_v_Sc_WorkBillAutoSortBillMain_ICMO Where HDeleteMan=''" + " and HRelationInterID=" + lngBillKey, "h_v_Sc_WorkBillAutoSortBillMain_ICMO");
                if (ua.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Both collections are cleared only after rows have been found, as in ShowBill, so
                // a batch that is not found leaves them unchanged.
                this.MainColl.Clear();
                DetailColl.Clear();
                for (int i = 0; i < ua.Tables[0].Rows.Count; i++)
                {
                    ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();

                    omodel.HInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HInterID"]);
                    omodel.HBillNo = ua.Tables[0].Rows[i]["HBillNo"].ToString().Trim();
                    omodel.HDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HDate"]);
                    omodel.HYear = ClsPub.isLong(ua.Tables[0].Rows[i]["HYear"]);
                    omodel.HPeriod = ClsPub.isLong(ua.Tables[0].Rows[i]["HPeriod"]);
                    omodel.HCheckItemNowID = ClsPub.isLong(ua.Tables[0].Rows[i]["HCheckItemNowID"]);
                    omodel.HCheckItemNextID = ClsPub.isLong(ua.Tables[0].Rows[i]["HCheckItemNextID"]);
                    omodel.HCheckFlowID = ClsPub.isLong(ua.Tables[0].Rows[i]["HCheckFlowID"]);
                    omodel.HRemark = ua.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HBillStatus = ClsPub.isInt(ua.Tables[0].Rows[i]["HBillStatus"]);
                    omodel.HBillType = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HBillType"]);
                    omodel.HBillSubType = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HBillSubType"]);
                    omodel.HMaker = ua.Tables[0].Rows[i]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = ua.Tables[0].Rows[i]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = ua.Tables[0].Rows[i]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = ua.Tables[0].Rows[i]["HUpDater"].ToString().Trim();
                    omodel.HBackDate = ua.Tables[0].Rows[i]["HBackDate"].ToString().Trim();
                    omodel.HBacker = ua.Tables[0].Rows[i]["HBacker"].ToString().Trim();
                    omodel.HCheckDate = ua.Tables[0].Rows[i]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = ua.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    omodel.HCloseDate = ua.Tables[0].Rows[i]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = ua.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    omodel.HDeleteDate = ua.Tables[0].Rows[i]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = ua.Tables[0].Rows[i]["HDeleteMan"].ToString().Trim();
                    omodel.HICMOStatus = ClsPub.isLong(ua.Tables[0].Rows[i]["HICMOStatus"]);
                    omodel.HDeptID = ClsPub.isLong(ua.Tables[0].Rows[i]["HDeptID"]);
                    omodel.HDeptNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HDeptNumber"]);
                    omodel.HMaterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HMaterNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HMaterNumber"]);
                    omodel.HSourceID = ClsPub.isLong(ua.Tables[0].Rows[i]["HSourceID"]);
                    omodel.HSourceNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSourceNumber"]);
                    omodel.HUnitID = ClsPub.isLong(ua.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HUnitNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HUnitNumber"]);
                    omodel.HWorkerID = ClsPub.isLong(ua.Tables[0].Rows[i]["HWorkerID"]);
                    omodel.HWorkerNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HWorkerNumber"]);
                    omodel.HGroupID = ClsPub.isLong(ua.Tables[0].Rows[i]["HGroupID"]);
                    omodel.HGroupNumber = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HGroupNumber"]);
                    omodel.HYX = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HYX"]);
                    omodel.HWorkQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HWorkQty"]);
                    omodel.HWorkTimes = ClsPub.isDoule(ua.Tables[0].Rows[i]["HWorkTimes"]);
                    omodel.HReadyQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HReadyQty"]);
                    omodel.HPlanBeginDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HLastBeginDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HLastBeginDate"]);
                    omodel.HLastEndDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HLastEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HProcID = ClsPub.isLong(ua.Tables[0].Rows[i]["HProcID"]);
                    omodel.HProdTimes = ClsPub.isDoule(ua.Tables[0].Rows[i]["HProdTimes"]);
                    omodel.HRelationQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HRelationQty"]);
                    omodel.HKTQ = ClsPub.isBool(ua.Tables[0].Rows[i]["HKTQ"]);
                    omodel.HReadyTimes = ClsPub.isDoule(ua.Tables[0].Rows[i]["HReadyTimes"]);
                    omodel.HOrderNeedQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HOrderNeedQty"]);
                    omodel.HSourceInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel.HSourceEntryID = ClsPub.isLong(ua.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel.HSourceBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSourceBillType"]);
                    omodel.HICMOInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HICMOInterID"]);
                    omodel.HICMOBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodel.HOrderCommitDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HOrderCommitDate"]);
                    omodel.HProcPlanInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HProcPlanInterID"]);
                    omodel.HProcPlanEntryID = ClsPub.isLong(ua.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    omodel.HProcPlanBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel.HSeOrderInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodel.HSeOrderEntryID = ClsPub.isLong(ua.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodel.HRelationInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HRelationInterID"]);
                    omodel.HSplitPlanQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HSplitPlanQty"]);
                    omodel.HSplitRelationQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HSplitRelationQty"]);
                    omodel.HSplitNO = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSplitNO"]);
                    omodel.HLocked = ClsPub.isBool(ua.Tables[0].Rows[i]["HLocked"]);

                    // Lines are ordered by hinterid and then hentryid. With the HInterID filter
                    // this gives the same order as ShowBill.
                    DataSet uaSub = oCn.RunProcReturn("Select * from Sc_WorkBillAutoSortBillSub Where HInterID=" + omodel.HInterID + " order by hinterid,hentryid", "Sc_WorkBillAutoSortBillSub");

                    for (int j = 0; j <= uaSub.Tables[0].Rows.Count - 1; ++j)
                    {
                        ClsSc_WorkBillAutoSortBillSub omodelSub = new ClsSc_WorkBillAutoSortBillSub();
                        omodelSub.HInterID = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HInterID"]);
                        omodelSub.HEntryID = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HEntryID"]);
                        omodelSub.HCloseMan = ClsPub.isStrNull(uaSub.Tables[0].Rows[j]["HCloseMan"]);
                        omodelSub.HCloseType = ClsPub.isBool(uaSub.Tables[0].Rows[j]["HCloseType"]);
                        omodelSub.HRemark = uaSub.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                        omodelSub.HLocked = ClsPub.isBool(uaSub.Tables[0].Rows[j]["HLocked"]);
                        omodelSub.HMasterDate = ClsPub.isDate(uaSub.Tables[0].Rows[j]["HMasterDate"]);
                        omodelSub.HDate = ClsPub.isDate(uaSub.Tables[0].Rows[j]["HDate"]);
                        omodelSub.HQty = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HQty"]);
                        omodelSub.HTimes = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HTimes"]);
                        omodelSub.HUseTimes = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HUseTimes"]);
                        omodelSub.HStatusTag = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HStatusTag"]);
                        omodelSub.HiForeColor = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HiForeColor"]);
                        omodelSub.HiBackColor = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HiBackColor"]);
                        omodelSub.HRelationInterID = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HRelationInterID"]);
                        DetailColl.Add(omodelSub);
                    }
                    MainColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The error text is written to sReturn and the exception is rethrown, so callers
                // of this method must catch it. ShowBill returns false instead.
                sReturn = e.Message;
                throw e;
            }
        }
        /// <summary>
        /// 显示指定工序的预排信息
        /// </summary>
        /// <returns></returns>
        public bool ShowBillByProc(long lngBillKey, ref string sReturn)
        {
            DataSet ua;

            //'有条件的SQL语句
            try
            {
                // Builds the work-order level of the batch: distinct over the listed columns
                // collapses main rows that share all of them into one entry. For example, a work
                // order with three process rows whose listed values match gives one MainColl
                // entry; if one of those rows has a different HRemark or HLocked, it gives two.
                // FKFQty is aliased HOrderNeedQty so the mapping below finds it under that name.
                ua = oCn.RunProcReturn("Select distinct hicmointerid,hicmobillno,hmaterid,hunitid,hplanqty,hprodtimes,HYX,hreadyqty,hplanbegindate,hplanenddate,hlastbegindate,hlastenddate "
                    + " ,hseorderbillno,HOrderCommitDate,HSourceBillNo,HSourceBillType,HLocked,HRemark,HHangUp,Horderlev,FKFQty HOrderNeedQty,HWorkShopID from h_v_Sc_WorkBillAutoSortBillMain Where HDeleteMan=''" + " and HRelationInterID=" + lngBillKey, "h_v_Sc_WorkBillAutoSortBillMain");
                if (ua.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // MainColl is cleared before the second query runs. If that query then finds
                // nothing, the method returns false with MainColl already rebuilt and with
                // Main2Coll and DetailColl unchanged.
                this.MainColl.Clear();
                for (int i = 0; i < ua.Tables[0].Rows.Count; i++)
                {
                    ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();

                    // HInterID, HProcID and the source keys are not selected here, so they keep
                    // the model defaults. The only key these entries carry is HICMOInterID, which
                    // they share with the Main2Coll rows of the same work order.
                    omodel.HRemark = ua.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HMaterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HUnitID = ClsPub.isLong(ua.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HYX = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HYX"]); ;
                    omodel.HReadyQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HReadyQty"]);
                    omodel.HPlanBeginDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HLastBeginDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HLastBeginDate"]);
                    omodel.HLastEndDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HLastEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HProdTimes = ClsPub.isDoule(ua.Tables[0].Rows[i]["HProdTimes"]);
                    omodel.HOrderNeedQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HOrderNeedQty"]);
                    omodel.HSourceBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSourceBillType"]);
                    omodel.HICMOBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodel.HICMOInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HICMOInterID"]);
                    omodel.HOrderCommitDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HOrderCommitDate"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel.HLocked = ClsPub.isBool(ua.Tables[0].Rows[i]["HLocked"]);
                    // HHangUp and Horderlev are loaded only by the two ShowBillByProc methods.
                    // ShowBill and ShowBillByICMO leave them at their defaults.
                    omodel.HHangUp = ClsPub.isBool(ua.Tables[0].Rows[i]["HHangUp"]);
                    omodel.Horderlev = ClsPub.isStrNull(ua.Tables[0].Rows[i]["Horderlev"]);
                    omodel.HWorkShopID = ClsPub.isLong(ua.Tables[0].Rows[i]["HWorkShopID"]);
                    MainColl.Add(omodel);
                }


                //工序级数据
                DataSet uaMain = oCn.RunProcReturn("Select HProcPlanInterID,HProcPlanEntryID,HWorkQty,HProcID,HSourceID,hinterid, hicmointerid,hicmobillno,hmaterid,hunitid,hplanqty,hprodtimes,HYX,hreadyqty,hplanbegindate,hplanenddate,hlastbegindate,hlastenddate,hseorderbillno,HOrderCommitDate,HSourceBillNo,HSourceBillType,HLocked,HRemark,HHangUp,Horderlev,FKFQty HOrderNeedQty,HWorkShopID "
                    + " from h_v_Sc_WorkBillAutoSortBillMain Where HDeleteMan='' " + " and HRelationInterID=" + lngBillKey, "h_v_Sc_WorkBillAutoSortBillMain");
                // The process-level query repeats the same filter without distinct and adds
                // HInterID, the process, source and process-plan keys, and HWorkQty. Main2Coll
                // therefore gets one entry per main row of the batch.
                if (uaMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Main2Coll is cleared and filled only in this method.
                this.Main2Coll.Clear();
                for (int i = 0; i < uaMain.Tables[0].Rows.Count; i++)
                {
                    ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();
                    // HInterID ties each Main2Coll entry to its lines in DetailColl.
                    omodel.HInterID = ClsPub.isLong(uaMain.Tables[0].Rows[i]["HInterID"]);
                    omodel.HRemark = uaMain.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HMaterID = ClsPub.isLong(uaMain.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HUnitID = ClsPub.isLong(uaMain.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HYX = ClsPub.isStrNull(uaMain.Tables[0].Rows[i]["HYX"]); ;
                    omodel.HReadyQty = ClsPub.isDoule(uaMain.Tables[0].Rows[i]["HReadyQty"]);
                    omodel.HPlanBeginDate = ClsPub.isDate(uaMain.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = ClsPub.isDate(uaMain.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HLastBeginDate = ClsPub.isDate(uaMain.Tables[0].Rows[i]["HLastBeginDate"]);
                    omodel.HLastEndDate = ClsPub.isDate(uaMain.Tables[0].Rows[i]["HLastEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(uaMain.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HWorkQty = ClsPub.isDoule(uaMain.Tables[0].Rows[i]["HWorkQty"]);
                    omodel.HProdTimes = ClsPub.isDoule(uaMain.Tables[0].Rows[i]["HProdTimes"]);
                    omodel.HOrderNeedQty = ClsPub.isDoule(uaMain.Tables[0].Rows[i]["HOrderNeedQty"]);
                    omodel.HSourceBillNo = ClsPub.isStrNull(uaMain.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(uaMain.Tables[0].Rows[i]["HSourceBillType"]);
                    omodel.HICMOBillNo = ClsPub.isStrNull(uaMain.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodel.HICMOInterID = ClsPub.isLong(uaMain.Tables[0].Rows[i]["HICMOInterID"]);
                    omodel.HProcPlanInterID = ClsPub.isLong(uaMain.Tables[0].Rows[i]["HProcPlanInterID"]);
                    omodel.HProcPlanEntryID = ClsPub.isLong(uaMain.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    omodel.HOrderCommitDate = ClsPub.isDate(uaMain.Tables[0].Rows[i]["HOrderCommitDate"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(uaMain.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel.HLocked = ClsPub.isBool(uaMain.Tables[0].Rows[i]["HLocked"]);
                    omodel.HHangUp = ClsPub.isBool(uaMain.Tables[0].Rows[i]["HHangUp"]);
                    omodel.Horderlev = ClsPub.isStrNull(uaMain.Tables[0].Rows[i]["Horderlev"]);
                    omodel.HProcID = ClsPub.isLong(uaMain.Tables[0].Rows[i]["HProcID"]);
                    omodel.HSourceID = ClsPub.isLong(uaMain.Tables[0].Rows[i]["HSourceID"]);
                    omodel.HWorkShopID = ClsPub.isLong(uaMain.Tables[0].Rows[i]["HWorkShopID"]);
                    Main2Coll.Add(omodel);
                }
                //明细
                DataSet ua2Sub = oCn.RunProcReturn("Select * from Sc_WorkBillAutoSortBillSub Where HRelationInterID=" + lngBillKey + " order by HInterID,HEntryID ", "Sc_WorkBillAutoSortBillSub");

                // Lines are loaded in one query by HRelationInterID instead of per main row,
                // ordered by HInterID and then HEntryID. The lines of each main row are therefore
                // contiguous and can be grouped by HInterID against Main2Coll. DetailColl is
                // cleared only after both main queries have found rows.
                DetailColl.Clear();
                for (int j = 0; j <= ua2Sub.Tables[0].Rows.Count - 1; ++j)
                {
                    ClsSc_WorkBillAutoSortBillSub omodelSub = new ClsSc_WorkBillAutoSortBillSub();
                    omodelSub.HInterID = ClsPub.isLong(ua2Sub.Tables[0].Rows[j]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(ua2Sub.Tables[0].Rows[j]["HEntryID"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(ua2Sub.Tables[0].Rows[j]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(ua2Sub.Tables[0].Rows[j]["HCloseType"]);
                    omodelSub.HRemark = ua2Sub.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                    omodelSub.HLocked = ClsPub.isBool(ua2Sub.Tables[0].Rows[j]["HLocked"]);
                    omodelSub.HMasterDate = ClsPub.isDate(ua2Sub.Tables[0].Rows[j]["HMasterDate"]);
                    omodelSub.HDate = ClsPub.isDate(ua2Sub.Tables[0].Rows[j]["HDate"]);
                    // This loader reads HBTimes and HETimes, which ShowBill and ShowBillByICMO do
                    // not.
                    omodelSub.HBTimes = ClsPub.isDate(ua2Sub.Tables[0].Rows[j]["HBTimes"]);
                    omodelSub.HETimes = ClsPub.isDate(ua2Sub.Tables[0].Rows[j]["HETimes"]);
                    omodelSub.HQty = ClsPub.isLong(ua2Sub.Tables[0].Rows[j]["HQty"]);
                    omodelSub.HTimes = ClsPub.isLong(ua2Sub.Tables[0].Rows[j]["HTimes"]);
                    omodelSub.HUseTimes = ClsPub.isLong(ua2Sub.Tables[0].Rows[j]["HUseTimes"]);
                    omodelSub.HStatusTag = ClsPub.isLong(ua2Sub.Tables[0].Rows[j]["HStatusTag"]);
                    omodelSub.HiForeColor = ClsPub.isLong(ua2Sub.Tables[0].Rows[j]["HiForeColor"]);
                    omodelSub.HiBackColor = ClsPub.isLong(ua2Sub.Tables[0].Rows[j]["HiBackColor"]);
                    omodelSub.HRelationInterID = ClsPub.isLong(ua2Sub.Tables[0].Rows[j]["HRelationInterID"]);
                    DetailColl.Add(omodelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // Any error becomes a false return with its text. Collections already cleared or
                // refilled before the error stay as they were left.
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 显示指定工序的预排信息
        /// </summary>
        /// <returns></returns>
        public bool ShowBillByProc_t(long lngBillKey, ref string sReturn)
        {
            DataSet ua;

            //'有条件的SQL语句
            try
            {
                // Uses the same columns as the work-order query of ShowBillByProc, but without
                // distinct, with HInterID added, and with the view's horderneedqty in place of
                // FKFQty. MainColl therefore gets one entry per main row, and HWorkShopID is not
                // read.
                ua = oCn.RunProcReturn("Select  HinterID,hicmointerid,hicmobillno,hmaterid,hunitid,hplanqty,hprodtimes,HYX,hreadyqty,hplanbegindate,hplanenddate,hlastbegindate,hlastenddate,horderneedqty "
                    + " ,hseorderbillno,HOrderCommitDate,HSourceBillNo,HSourceBillType,HLocked,HRemark,HHangUp,Horderlev from h_v_Sc_WorkBillAutoSortBillMain Where HDeleteMan=''" + " and HRelationInterID=" + lngBillKey, "Sc_WorkBillAutoSortBillMain");
                if (ua.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                this.MainColl.Clear();
                // DetailColl is cleared once before the loop and then added to for every main row.
                // Here it ends up holding the lines of the whole batch, as in ShowBill.
                DetailColl.Clear();
                for (int i = 0; i < ua.Tables[0].Rows.Count; i++)
                {
                    ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();

                    // HInterID is selected here, so each entry can be matched to its lines in
                    // DetailColl, unlike the MainColl entries built by ShowBillByProc.
                    omodel.HInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HInterID"]);
                    omodel.HRemark = ua.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HMaterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HUnitID = ClsPub.isLong(ua.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HYX = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HYX"]); ;
                    omodel.HReadyQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HReadyQty"]);
                    omodel.HPlanBeginDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HLastBeginDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HLastBeginDate"]);
                    omodel.HLastEndDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HLastEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HProdTimes = ClsPub.isDoule(ua.Tables[0].Rows[i]["HProdTimes"]);
                    omodel.HOrderNeedQty = ClsPub.isDoule(ua.Tables[0].Rows[i]["HOrderNeedQty"]);
                    omodel.HSourceBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSourceBillType"]);
                    omodel.HICMOBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodel.HICMOInterID = ClsPub.isLong(ua.Tables[0].Rows[i]["HICMOInterID"]);
                    omodel.HOrderCommitDate = ClsPub.isDate(ua.Tables[0].Rows[i]["HOrderCommitDate"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(ua.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel.HLocked = ClsPub.isBool(ua.Tables[0].Rows[i]["HLocked"]);
                    omodel.HHangUp = ClsPub.isBool(ua.Tables[0].Rows[i]["HHangUp"]);
                    omodel.Horderlev = ClsPub.isStrNull(ua.Tables[0].Rows[i]["Horderlev"]);
                    // Lines are ordered by HMakeDate rather than HEntryID, so within each main row
                    // their order in DetailColl follows that column.
                    DataSet uaSub = oCn.RunProcReturn("Select * from Sc_WorkBillAutoSortBillSub Where HInterID=" + omodel.HInterID + " order by HMakeDate", "Sc_WorkBillAutoSortBillSub");
                    for (int j = 0; j <= uaSub.Tables[0].Rows.Count - 1; ++j)
                    {
                        ClsSc_WorkBillAutoSortBillSub omodelSub = new ClsSc_WorkBillAutoSortBillSub();
                        omodelSub.HInterID = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HInterID"]);
                        omodelSub.HEntryID = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HEntryID"]);
                        omodelSub.HCloseMan = ClsPub.isStrNull(uaSub.Tables[0].Rows[j]["HCloseMan"]);
                        omodelSub.HCloseType = ClsPub.isBool(uaSub.Tables[0].Rows[j]["HCloseType"]);
                        omodelSub.HRemark = uaSub.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                        omodelSub.HLocked = ClsPub.isBool(uaSub.Tables[0].Rows[j]["HLocked"]);
                        omodelSub.HMasterDate = ClsPub.isDate(uaSub.Tables[0].Rows[j]["HMasterDate"]);
                        omodelSub.HDate = ClsPub.isDate(uaSub.Tables[0].Rows[j]["HDate"]);
                        omodelSub.HBTimes = ClsPub.isDate(uaSub.Tables[0].Rows[j]["HBTimes"]);
                        omodelSub.HETimes = ClsPub.isDate(uaSub.Tables[0].Rows[j]["HETimes"]);
                        omodelSub.HQty = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HQty"]);
                        omodelSub.HTimes = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HTimes"]);
                        omodelSub.HUseTimes = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HUseTimes"]);
                        omodelSub.HStatusTag = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HStatusTag"]);
                        omodelSub.HiForeColor = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HiForeColor"]);
                        omodelSub.HiBackColor = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HiBackColor"]);
                        omodelSub.HRelationInterID = ClsPub.isLong(uaSub.Tables[0].Rows[j]["HRelationInterID"]);
                        DetailColl.Add(omodelSub);
                    }
                    MainColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 删除指定部门中的预排单据
        /// </summary>
        /// <param name="sDeptID"></param>
        /// <returns></returns>
        public bool DeleteBillUnlock(long sDeptID)
        {
            try
            {
                // Hands the deletion to the h_p_Sc_DeleteWorkAutoBillList procedure with the
                // escaped current user name, the department and ClsPub.GetServerDate(0). No
                // transaction is opened here, and any error becomes false with no message.
                oCn.RunProcReturn("exec h_p_Sc_DeleteWorkAutoBillList  '"
                     + SqlText(ClsPub.CurUserName) + "'," + sDeptID + ",'" + ClsPub.GetServerDate(0) + "'", "h_p_Sc_DeleteWorkAutoBillList");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 获取指定部门中的RelationInterID
        /// </summary>
        /// <param name="sDeptID"></param>
        /// <returns></returns>
        public long GetRelationInterIDByDept(long sDeptID)
        {
            try
            {
                // isnull(max(...),0) makes the query give 0 when the department has no undeleted
                // rows, so 0 means there is no batch; errors also give 0. For example, undeleted
                // rows with HRelationInterID 5 and 8 in the department return 8.
                DataSet ua = oCn.RunProcReturn("Select isnull(max(HRelationInterID),0) HRelationInterID  "
                     + " from Sc_WorkBillAutoSortBillMain Where HDeptID=" + sDeptID + "  and Hdeleteman='' ", "Sc_WorkBillAutoSortBillMain");
                if (ua.Tables[0].Rows.Count == 0) return 0;
                return (ClsPub.isLong(ua.Tables[0].Rows[0]["HRelationInterID"]));

            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取指定部门中当前用户的RelationInterID
        /// </summary>
        /// <param name="sDeptID"></param>
        /// <returns></returns>
        public long GetRelationInterIDByDeptUser(long sDeptID)
        {
            try
            {
                // Works the same as GetRelationInterIDByDept but only counts rows whose HMaker is
                // the current user. The name is escaped with SqlText because it sits inside a
                // quoted literal.
                DataSet ua = oCn.RunProcReturn("Select isnull(max(HRelationInterID),0) HRelationInterID  "
                     + " from Sc_WorkBillAutoSortBillMain Where HDeptID=" + sDeptID + " and HMaker='" + SqlText(ClsPub.CurUserName) + "'" + " and Hdeleteman='' ", "Sc_WorkBillAutoSortBillMain");
                if (ua.Tables[0].Rows.Count == 0) return 0;
                return (ClsPub.isLong(ua.Tables[0].Rows[0]["HRelationInterID"]));

            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取投入数量
        /// </summary>
        /// <param name="ICMOInterID"></param>
        /// <param name="sSourceID"></param>
        /// <param name="RelationQty"></param>
        /// <param name="SplitRelationQty"></param>
        /// <returns></returns>
        public bool GetSourceRelationQty(long ICMOInterID, long sSourceID, ref float RelationQty, ref float SplitRelationQty)
        {
            try
            {
                // Both quantities come from the first row of the h_p_Sc_SetSourceStockInQty
                // result, converted with ClsPub.isSingle. An empty result or any error sets both
                // ref values to 0 and returns false, so the values are defined even on failure.
                DataSet ua = oCn.RunProcReturn("exec h_p_Sc_SetSourceStockInQty " + ICMOInterID + "," + sSourceID, "xt_xtgnb");
                if (ua.Tables[0].Rows.Count == 0)
                {
                    RelationQty = 0;
                    SplitRelationQty = 0;
                    return false;
                }
                RelationQty = ClsPub.isSingle(ua.Tables[0].Rows[0]["RelationQty"]);
                SplitRelationQty = ClsPub.isSingle(ua.Tables[0].Rows[0]["SplitRelationQty"]);
                return true;
            }
            catch (Exception)
            {
                RelationQty = 0;
                SplitRelationQty = 0;
                return false;
            }
        }
        /// <summary>
        /// 获取生产数量
        /// </summary>
        /// <param name="sMaterID"></param>
        /// <param name="sProcID"></param>
        /// <param name="sSourceID"></param>
        /// <returns></returns>
        public float GetSourceWorkQty(long sMaterID, long sProcID, long sSourceID)
        {
            try
            {
                // Returns HWorkQty from the first row of the procedure's result as a float. No row
                // and any error both give 0, so a zero result can mean no row, an error or a real
                // zero.
                DataSet ua = oCn.RunProcReturn("exec h_p_Sc_SetSourceWorkQty " + sMaterID + "," + sProcID + "," + sSourceID, "xt_xtgnb");
                if (ua.Tables[0].Rows.Count == 0) return 0;
                return (ClsPub.isSingle(ua.Tables[0].Rows[0]["HWorkQty"]));

            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Overload with a Boolean fourth argument. Calling it runs h_p_Sc_SetSourceWorkQty_New
        /// with the same three arguments and follows the same rule of returning 0 on an empty
        /// result or an error.
        /// </summary>
        public float GetSourceWorkQty(long sMaterID, long sProcID, long sSourceID, Boolean IsNew)
        {
            try
            {
                DataSet ua = oCn.RunProcReturn("exec h_p_Sc_SetSourceWorkQty_New " + sMaterID + "," + sProcID + "," + sSourceID, "xt_xtgnb");
                if (ua.Tables[0].Rows.Count == 0) return 0;
                return (ClsPub.isSingle(ua.Tables[0].Rows[0]["HWorkQty"]));

            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Follows the same pattern as the overload above but calls
        /// h_p_Sc_SetLineSourceWorkQty_New. The result column it reads is still HWorkQty.
        /// </summary>
        public float GetLineSourceWorkQty(long sMaterID, long sProcID, long sSourceID, Boolean IsNew)
        {
            try
            {
                DataSet ua = oCn.RunProcReturn("exec h_p_Sc_SetLineSourceWorkQty_New " + sMaterID + "," + sProcID + "," + sSourceID, "xt_xtgnb");
                if (ua.Tables[0].Rows.Count == 0) return 0;
                return (ClsPub.isSingle(ua.Tables[0].Rows[0]["HWorkQty"]));

            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// 工单根据备料日期确定备料状态
        /// </summary>
        /// <returns></returns>
        public bool Sub_SetStatusByInfo(long lSourceID, long lSourceInterID, DateTime dDate, long HStatus, ref string sReturn)
        {
            try
            {
                // Wraps one procedure call in its own transaction. On success it commits and
                // returns true; otherwise it rolls back and returns false with the error text. The
                // date is sent through ToShortDateString, so only the date part is passed, in the
                // current culture's short format, and the user name is escaped.
                this.oCn.BeginTran();
                this.oCn.RunProc("exec h_p_Sc_SetICMOStatus_ReadyMater " + lSourceID + "," + lSourceInterID + ",'" + dDate.ToShortDateString() + "'" + "," + HStatus + ",'" + SqlText(ClsPub.CurUserName) + "'");
                this.oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                this.oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 工单根据开工日期确定备料状态
        /// </summary>
        /// <returns></returns>
        public bool Sub_SetStartByInfo(long lSourceID, long lSourceInterID, DateTime dDate, long HStatus, ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                // Follows the same pattern as Sub_SetStatusByInfo but calls
                // h_p_Sc_SetICMOStatus_ReadyStart with the given date.
                this.oCn.RunProc("exec h_p_Sc_SetICMOStatus_ReadyStart " + lSourceID + "," + lSourceInterID + ",'" + dDate.ToShortDateString() + "'" + "," + HStatus + ",'" + SqlText(ClsPub.CurUserName) + "'");
                this.oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                this.oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 日程挂起
        /// </summary>
        /// <returns></returns>
        public bool SetICMOBill_HangUp(long HICMOInterID)
        {
            try
            {
                // Checks that at least one main row exists for the work order before updating, and
                // returns false if none does. The check does not filter on HDeleteMan, so deleted
                // rows also count.
                DataSet ua1 = oCn.RunProcReturn("Select  * from Sc_WorkBillAutoSortBillMain Where  hicmointerid=" + HICMOInterID, "Sc_WorkBillAutoSortBillMain");
                if (ua1.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                // Sets HHangUp on every main row of the work order, across all batches, without a
                // transaction. True is returned once the update has run.
                oCn.RunProcReturn("update Sc_WorkBillAutoSortBillMain set HHangUp=1 Where  hicmointerid=" + HICMOInterID, "Sc_WorkBillAutoSortBillMain");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 日程取消挂起
        /// </summary>
        /// <returns></returns>
        public bool SetICMOBill_UnHangUp( long HICMOInterID)
        {
            try	
            {
                // Returns false unless at least one row of the work order is currently hung up, so
                // un-hanging a work order that is not hung up reports false.
                DataSet ua1 = oCn.RunProcReturn("Select  * from Sc_WorkBillAutoSortBillMain Where HHangUp=1 and hicmointerid=" + HICMOInterID, "Sc_WorkBillAutoSortBillMain");
                if (ua1.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                // Clears HHangUp on every main row of that work order, again across all batches
                // and without a transaction.
                oCn.RunProcReturn("update Sc_WorkBillAutoSortBillMain set HHangUp=0 Where  hicmointerid=" + HICMOInterID, "Sc_WorkBillAutoSortBillMain");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
