/*
 * Loads one stored process-exchange bill into memory so the rest of the program can read it
 * through two public members: the header model omodel and the detail list DetailColl. The
 * constructor records the header and detail table names, the report title and the bill type codes
 * in base-class fields. Each ShowBill overload first reads the single header row for a given
 * HInterID, then reads that bill's detail rows ordered by HEntryID, rebuilding DetailColl from
 * them. The three-argument overload also fills a few extra fields. When its flag is set, each
 * line's quantity is taken from the remaining quantity column. Both overloads share the same
 * omodel and DetailColl, so whichever runs last decides what callers see.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using System.Windows.Forms;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Bill handler that inherits connection access (oCn) and the table-key and bill-type fields
    /// from ClsXt_BaseBill, and adds the in-memory copy of one bill.
    /// </summary>
    public class ClsSc_ProcessExchangeBackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the currently loaded bill; ShowBill overwrites its fields one by one rather
        /// than replacing the object, so any field a given overload does not assign keeps its
        /// previous value.
        /// </summary>
        public Model.ClsSc_ProcessExchangeBackBillMain omodel = new Model.ClsSc_ProcessExchangeBackBillMain();
        /// <summary>
        /// Detail lines of the currently loaded bill, in HEntryID order; cleared and refilled on
        /// each successful header read.
        /// </summary>
        public List<Model.ClsSc_ProcessExchangeBackBillSub> DetailColl = new List<Model.ClsSc_ProcessExchangeBackBillSub>();

        /// <summary>
        /// Sets the table keys, title and type codes that the base class works with; no database
        /// access happens here.
        /// </summary>
        public ClsSc_ProcessExchangeBackBill()
            : base()
        {
            // Detail table name; it matches the table that both ShowBill overloads query for
            // lines.
            MvarItemKeySub = "Sc_ProcessExchangeBillSub";   //最底层表体	
            // The further detail levels are left empty for this bill.
            MvarItemKeySub2 = "";      //最底层下的表体	
            MvarItemKeySub3 = "";      //最底层下的表体	
            MvarItemKeySub4 = "";
            // Header table name; it matches the table that both ShowBill overloads query for the
            // header.
            MvarItemKey = "Sc_ProcessExchangeBillMain";      //表头	
            // Report title text, a rework process transfer card.
            MvarReportTitle = "返工工序流转卡";

            // Bill type and sub-type are set to the same code.
            BillType = "3769";

            HBillSubType = "3769";

        }

        /// <summary>
        /// Finalizer that drops the reference to the detail list when the object is collected.
        /// </summary>
        ~ClsSc_ProcessExchangeBackBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Base-class override that loads bill lngBillKey into omodel and DetailColl. It returns
        /// false with a not-found message if there is no header row, and true after all lines are
        /// loaded. Any exception puts its message into sReturn and is then rethrown, so callers see
        /// both the text and the exception.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is appended as text. For example, lngBillKey 1001 gives "Select * from
                // Sc_ProcessExchangeBillMain Where HInterID=1001"; only the first returned row is
                // used below.
                DataSet ds = this.oCn.RunProcReturn("Select * from Sc_ProcessExchangeBillMain Where HInterID="
                                        + lngBillKey.ToString(), "Sc_ProcessExchangeBillMain");

                // On a missing bill the method returns before touching omodel or DetailColl, so
                // both still hold whatever bill was loaded before.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric, date and flag columns go through the ClsPub converters, while text
                // columns use ToString().Trim(). For text, a DBNull value becomes an empty string.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                // Reading a column name the result set lacks throws from the DataRow indexer. That
                // exception lands in the catch, leaving omodel partly updated.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit dates such as make, update, check, close and delete are kept as trimmed
                // strings, not converted to dates.
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HWWOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWWOrderInterID"]);
                omodel.HWWOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWWOrderEntryID"]);
                omodel.HWWOrderBillNo = ds.Tables[0].Rows[0]["HWWOrderBillNo"].ToString().Trim();
                omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ds.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ds.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ds.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                // This overload fills the header HPlanQty but not HQty or HBatchNo; those keep
                // their earlier values.
                omodel.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = ds.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = ds.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWorkShopID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWorkShopID"]);

                // Lines are ordered by HEntryID, so list index follows entry order. For example,
                // stored entries 3, 1, 2 end up in DetailColl as 1, 2, 3.
                ds = this.oCn.RunProcReturn("Select * from Sc_ProcessExchangeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcessExchangeBillSub");

                // Clearing happens only after the header was found and read, so a not-found key
                // never empties the list.
                DetailColl.Clear();
                // Each row becomes a new detail object; zero rows leaves DetailColl empty while
                // the method still reports success.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_ProcessExchangeBackBillSub omodelDetail = new Model.ClsSc_ProcessExchangeBackBillSub();
                    omodelDetail.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HBillNo_bak = ds.Tables[0].Rows[i]["HBillNo_bak"].ToString().Trim();
                    omodelDetail.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Relation quantity and money are read as double, while the time, day and
                    // outsourcing price fields below use the single-precision converter.
                    omodelDetail.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelDetail.HProcNo = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcNo"]);
                    omodelDetail.HProcID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);
                    omodelDetail.HProcNumber = ds.Tables[0].Rows[i]["HProcNumber"].ToString().Trim();
                    omodelDetail.HWorkRemark = ds.Tables[0].Rows[i]["HWorkRemark"].ToString().Trim();
                    omodelDetail.HCenterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCenterID"]);
                    omodelDetail.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[i]["HDeptID"]);
                    omodelDetail.HDeptNumber = ds.Tables[0].Rows[i]["HDeptNumber"].ToString().Trim();
                    omodelDetail.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HGroupID"]);
                    omodelDetail.HGroupNumber = ds.Tables[0].Rows[i]["HGroupNumber"].ToString().Trim();
                    omodelDetail.HWorkerID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkerID"]);
                    omodelDetail.HWorkerNumber = ds.Tables[0].Rows[i]["HWorkerNumber"].ToString().Trim();
                    omodelDetail.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceID"]);
                    // Here the line quantity always comes from the HQty column, unlike the flagged
                    // overload.
                    omodelDetail.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    omodelDetail.HTimeUnit = ds.Tables[0].Rows[i]["HTimeUnit"].ToString().Trim();
                    omodelDetail.HPlanWorkTimes = ClsPub.isSingle(ds.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    omodelDetail.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodelDetail.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodelDetail.HRelBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HRelBeginDate"]);
                    omodelDetail.HRelEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HRelEndDate"]);
                    omodelDetail.HReadyTime = ClsPub.isSingle(ds.Tables[0].Rows[i]["HReadyTime"]);
                    omodelDetail.HQueueTime = ClsPub.isSingle(ds.Tables[0].Rows[i]["HQueueTime"]);
                    omodelDetail.HMoveTime = ClsPub.isSingle(ds.Tables[0].Rows[i]["HMoveTime"]);
                    omodelDetail.HBeginDayQty = ClsPub.isSingle(ds.Tables[0].Rows[i]["HBeginDayQty"]);
                    omodelDetail.HBeginFixQty = ClsPub.isSingle(ds.Tables[0].Rows[i]["HBeginFixQty"]);
                    omodelDetail.HFixWorkDays = ClsPub.isSingle(ds.Tables[0].Rows[i]["HFixWorkDays"]);
                    omodelDetail.HTrunWorkDays = ClsPub.isSingle(ds.Tables[0].Rows[i]["HTrunWorkDays"]);
                    omodelDetail.HReadyTimes = ClsPub.isSingle(ds.Tables[0].Rows[i]["HReadyTimes"]);
                    omodelDetail.HMyWorkDays = ClsPub.isSingle(ds.Tables[0].Rows[i]["HMyWorkDays"]);
                    omodelDetail.HOutPrice = ClsPub.isSingle(ds.Tables[0].Rows[i]["HOutPrice"]);
                    omodelDetail.HOutMoney = ClsPub.isSingle(ds.Tables[0].Rows[i]["HOutMoney"]);
                    omodelDetail.HLastProc = ds.Tables[0].Rows[i]["HLastProc"].ToString().Trim();
                    omodelDetail.HFstProc = ds.Tables[0].Rows[i]["HFstProc"].ToString().Trim();
                    omodelDetail.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    omodelDetail.HICMOBillNo = ds.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    omodelDetail.HWWOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWWOrderInterID"]);
                    omodelDetail.HWWOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    omodelDetail.HWWOrderBillNo = ds.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();

                    // Lines are appended in query order, so DetailColl matches the HEntryID
                    // ordering.
                    DetailColl.Add(omodelDetail);
                }
                // The success message is set only after every detail row has been read.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // The message is stored before rethrowing, because sReturn is a ref parameter and
                // the caller's variable is updated even though the call ends in an exception.
                sReturn = er.Message;
                throw er;
            }
        }

        /// <summary>
        /// Overload that loads the same bill as the override, with the bBack flag choosing the line
        /// quantity source. It also fills the header HBatchNo and HQty and each line's HBackProc,
        /// which the override leaves untouched. Its return values, messages and exception handling
        /// match the override.
        /// </summary>
        public bool ShowBill(Int64 lngBillKey, ref string sReturn, bool bBack)
        {
            try
            {
                // Same header query as the override; the HInterID value is inserted as text.
                DataSet ds = this.oCn.RunProcReturn("Select * from Sc_ProcessExchangeBillMain Where HInterID="
                                        + lngBillKey.ToString(), "Sc_ProcessExchangeBillMain");

                // A missing bill returns false without changing omodel or DetailColl.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Header mapping follows the override field for field, plus the two extra columns
                // at HBatchNo and HQty.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HWWOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWWOrderInterID"]);
                omodel.HWWOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWWOrderEntryID"]);
                omodel.HWWOrderBillNo = ds.Tables[0].Rows[0]["HWWOrderBillNo"].ToString().Trim();
                omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ds.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ds.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ds.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                // Batch number and header quantity are read only by this overload, so a bill shown
                // through the override keeps stale values here.
                omodel.HBatchNo = ds.Tables[0].Rows[0]["HBatchNo"].ToString().Trim();
                // Header quantity is always taken from HQty, whatever bBack is; only line
                // quantities depend on the flag.
                omodel.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                omodel.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = ds.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = ds.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWorkShopID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWorkShopID"]);

                //返工查询入库数量
                if (bBack == true)
                {
                    // Flagged path: the line rows are read in HEntryID order, and the flag's
                    // effect comes later, when each row's quantity is mapped.
                    ds = this.oCn.RunProcReturn("Select * from Sc_ProcessExchangeBillSub Where  HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcessExchangeBillSub");
                }
                else
                {
                    // Unflagged path, same table and ordering.
                    ds = this.oCn.RunProcReturn("Select * from Sc_ProcessExchangeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcessExchangeBillSub");
                }


                // Rebuilt only after the header loaded, as in the override.
                DetailColl.Clear();
                // One detail object per row; an empty result leaves DetailColl empty and still
                // returns true.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_ProcessExchangeBackBillSub omodelDetail = new Model.ClsSc_ProcessExchangeBackBillSub();
                    omodelDetail.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HBillNo_bak = ds.Tables[0].Rows[i]["HBillNo_bak"].ToString().Trim();
                    omodelDetail.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelDetail.HProcNo = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcNo"]);
                    omodelDetail.HProcID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);
                    // The HBackProc flag is read only in this overload.
                    omodelDetail.HBackProc = ClsPub.isBool(ds.Tables[0].Rows[i]["HBackProc"]);
                    omodelDetail.HProcNumber = ds.Tables[0].Rows[i]["HProcNumber"].ToString().Trim();
                    omodelDetail.HWorkRemark = ds.Tables[0].Rows[i]["HWorkRemark"].ToString().Trim();
                    omodelDetail.HCenterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCenterID"]);
                    omodelDetail.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[i]["HDeptID"]);
                    omodelDetail.HDeptNumber = ds.Tables[0].Rows[i]["HDeptNumber"].ToString().Trim();
                    omodelDetail.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HGroupID"]);
                    omodelDetail.HGroupNumber = ds.Tables[0].Rows[i]["HGroupNumber"].ToString().Trim();
                    omodelDetail.HWorkerID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkerID"]);
                    omodelDetail.HWorkerNumber = ds.Tables[0].Rows[i]["HWorkerNumber"].ToString().Trim();
                    omodelDetail.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceID"]);
                    //返工查询入库数量
                    if (bBack == true)
                    {
                        // With bBack set, HQty holds the remaining quantity. For example, a row
                        // with HQty 100 and HLeftQty 40 yields a line quantity of 40, and 100 when
                        // bBack is false. The result set must contain HLeftQty, or the indexer
                        // throws.
                        omodelDetail.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HLeftQty"]);
                    }
                    else
                    {
                        // Unflagged lines keep the stored HQty, matching the override.
                        omodelDetail.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    }
                    omodelDetail.HTimeUnit = ds.Tables[0].Rows[i]["HTimeUnit"].ToString().Trim();
                    omodelDetail.HPlanWorkTimes = ClsPub.isSingle(ds.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    omodelDetail.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodelDetail.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodelDetail.HRelBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HRelBeginDate"]);
                    omodelDetail.HRelEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HRelEndDate"]);
                    omodelDetail.HReadyTime = ClsPub.isSingle(ds.Tables[0].Rows[i]["HReadyTime"]);
                    omodelDetail.HQueueTime = ClsPub.isSingle(ds.Tables[0].Rows[i]["HQueueTime"]);
                    omodelDetail.HMoveTime = ClsPub.isSingle(ds.Tables[0].Rows[i]["HMoveTime"]);
                    omodelDetail.HBeginDayQty = ClsPub.isSingle(ds.Tables[0].Rows[i]["HBeginDayQty"]);
                    omodelDetail.HBeginFixQty = ClsPub.isSingle(ds.Tables[0].Rows[i]["HBeginFixQty"]);
                    omodelDetail.HFixWorkDays = ClsPub.isSingle(ds.Tables[0].Rows[i]["HFixWorkDays"]);
                    omodelDetail.HTrunWorkDays = ClsPub.isSingle(ds.Tables[0].Rows[i]["HTrunWorkDays"]);
                    omodelDetail.HReadyTimes = ClsPub.isSingle(ds.Tables[0].Rows[i]["HReadyTimes"]);
                    omodelDetail.HMyWorkDays = ClsPub.isSingle(ds.Tables[0].Rows[i]["HMyWorkDays"]);
                    // Outsourcing price and money are read with the single-precision converter, as
                    // in the override.
                    omodelDetail.HOutPrice = ClsPub.isSingle(ds.Tables[0].Rows[i]["HOutPrice"]);
                    omodelDetail.HOutMoney = ClsPub.isSingle(ds.Tables[0].Rows[i]["HOutMoney"]);
                    omodelDetail.HLastProc = ds.Tables[0].Rows[i]["HLastProc"].ToString().Trim();
                    omodelDetail.HFstProc = ds.Tables[0].Rows[i]["HFstProc"].ToString().Trim();
                    omodelDetail.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    omodelDetail.HICMOBillNo = ds.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    omodelDetail.HWWOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWWOrderInterID"]);
                    omodelDetail.HWWOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    omodelDetail.HWWOrderBillNo = ds.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();

                    // Appended in HEntryID order, so DetailColl index matches entry order.
                    DetailColl.Add(omodelDetail);
                }
                // Reached only after every row has mapped without an exception.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // As in the override, the error text is placed in the ref parameter and the
                // exception is rethrown, so omodel and DetailColl may be left partly updated.
                sReturn = er.Message;
                throw er;
            }
        }
    }
}
