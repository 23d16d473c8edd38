/*
 * Loads, saves and updates planning bills kept as header rows in Sc_WorkBillMonthSortBillMain and
 * line rows in Sc_WorkBillMonthSortBillSub, with the headers of one bill sharing a relation
 * number, HRelationInterID. Headers are held in MainColl and lines in DetailColl. The Show methods
 * clear both lists and refill them from the database. AddBill writes back whatever the caller put
 * in them, pairing each line with its header by HInterID. Every SQL statement is built by string
 * concatenation and run through the inherited oCn connection. The remaining methods read relation
 * numbers and quantities, run status procedures inside a transaction, and switch the HHangUp flag
 * of the headers of a production order.
 */
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace DAL
{
    /// <summary>
    /// Relies on oCn, BillType, HBillSubType and the Mvar* key fields, which it uses without
    /// declaring them, so they come from DBUtility.ClsXt_BaseBill. The header and line lists are
    /// shared state: each Show method replaces their contents, and AddBill reads them, so which
    /// list contents get saved depends on the order in which a caller invokes these methods.
    /// </summary>
    public class ClsSc_WorkBillMonthSortBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// AddBill takes a parameter with the same name, and inside that method the parameter hides
        /// this field. The relation number written by AddBill therefore comes from the argument,
        /// not from this field.
        /// </summary>
        public long HRelationInterID;

        /// <summary>
        /// Inside AddBill the foreach variable of the same name hides this field, so the insert
        /// loop reads entries of MainColl rather than this instance.
        /// </summary>
        public Model.ClsSc_WorkBillMonthSortBillMain omodel = new Model.ClsSc_WorkBillMonthSortBillMain();
        /// <summary>
        /// Each Show method clears this list and fills it with one model per result row. AddBill
        /// inserts one header row for each entry, using the entry's own HInterID as the key.
        /// </summary>
        public List<Model.ClsSc_WorkBillMonthSortBillMain> MainColl = new List<Model.ClsSc_WorkBillMonthSortBillMain>();
        /// <summary>
        /// Holds the lines of all loaded headers in one flat list rather than one list per header.
        /// A line belongs to the header with the same HInterID, both when AddBill writes lines and
        /// when a caller looks them up.
        /// </summary>
        public List<Model.ClsSc_WorkBillMonthSortBillSub> DetailColl = new List<Model.ClsSc_WorkBillMonthSortBillSub>();
        /// <summary>
        /// A second header list, separate from MainColl; ShowBillByICMO fills MainColl, not this
        /// list.
        /// </summary>
        public List<Model.ClsSc_WorkBillMonthSortBillMain> MainICMOColl = new List<Model.ClsSc_WorkBillMonthSortBillMain>();

        /// <summary>
        /// MvarItemKey and MvarItemKeySub carry the same header and line table names that the SQL
        /// in this class uses. BillType set here is the value AddBill writes into HBillType of
        /// every header it inserts.
        /// </summary>
        public ClsSc_WorkBillMonthSortBill()
        {
            this.MvarItemKeySub = "Sc_WorkBillMonthSortBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_WorkBillMonthSortBillMain";
            this.MvarReportTitle = "主生产计划预测";
            BillType = "3703";
            // Set to a single space rather than an empty string. AddBill stores this value
            // unchanged in the HBillSubType column of each inserted header.
            HBillSubType = " ";
        }

        /// <summary>
        /// When the object is finalized, this drops the reference to the line list.
        /// </summary>
        ~ClsSc_WorkBillMonthSortBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so that the value can sit between quotes in a SQL literal;
        /// for example a'b becomes a''b, which the server reads back as a'b. A null input yields an
        /// empty string, so a null text field is stored as '' rather than NULL.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Overrides the base edit hook. The try body only returns true, so callers get success and
        /// the tables are left as they were. The catch branch, which sets sReturn, rolls back and
        /// rethrows, is only reached if that body throws.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                return true;


            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCn.RollBack();

                throw ex;
            }
        }

        /// <summary>
        /// Saves every header in MainColl and, after each one, the lines in DetailColl that share
        /// its HInterID, all in one transaction. The caller must first give every header and line
        /// its HInterID, and every line its HEntryID, because nothing here generates keys. The
        /// relation number argument is stamped on all headers and lines. On success it returns true
        /// with a message. On any exception it sets sReturn, rolls back and rethrows instead of
        /// returning false.
        /// </summary>
        public bool AddBill(long sDeptID, long HRelationInterID, ref string sReturn)
        {
            try
            {
                // Opens the transaction before the first insert. If the third header fails, the
                // two headers already written and their lines are undone together by the RollBack
                // in the catch block.
                oCn.BeginTran();
                foreach (Model.ClsSc_WorkBillMonthSortBillMain omodel in MainColl)
                {
                    // The column list and the value list are matched by position, so a column
                    // added to or removed from one part must be added to or removed from the other
                    // in the same place. Booleans HKTQ and HLocked are written as 1 or 0. HMaker
                    // is the current user name and HMakeDate is the server clock from getdate().
                    // HDate is written with ToString, which includes the time. The plan, last and
                    // commit dates use ToShortDateString, which keeps only the date part.
                    oCn.RunProc("Insert Into Sc_WorkBillMonthSortBillMain   (HBillType,"
                          + "HBillSubType,HInterID,HBillNo,HDate,"
                          + "HMaker,HMakeDate,"
                          + "HYear,HPeriod,HRemark,"
                          + "HICMOStatus,HDeptID,HDeptNumber,"
                          + "HMaterID,HMaterNumber,HSourceID,"
                          + "HSourceNumber,HUnitID,HUnitNumber,"
                          + "HWorkerID,HWorkerNumber,HGroupID,"
                          + "HGroupNumber,HYX,HWorkQty,"
                          + "HWorkTimes,HReadyQty,HPlanBeginDate,"
                          + "HPlanEndDate,HLastBeginDate,HLastEndDate,"
                          + "HPlanQty,HProcID,HProdTimes,"
                          + "HRelationQty,HKTQ,HOrderNeedQty,"
                          + "HReadyTimes,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,"
                          + "HICMOInterID,HICMOBillNo,HOrderCommitDate,"
                          + "HProcPlanInterID,HProcPlanEntryID,HProcPlanBillNo,HSeOrderBillNo,"
                          + "HSeOrderInterID,HSeOrderEntryID,HRelationInterID,"
                          + "HSplitPlanQty,HSplitRelationQty,HSplitNO,HLocked,HSourceQty"
                      + ")  values('"
                          + SqlText(this.BillType) + "','" + SqlText(this.HBillSubType) + "',"
                          + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',"
                          + "'" + omodel.HDate.ToString() + "','" + SqlText(ClsPub.CurUserName) + "',getdate(),"
                          + "" + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "',"
                          + omodel.HICMOStatus.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HDeptNumber) + "',"
                          + omodel.HMaterID.ToString() + ",'" + SqlText(omodel.HMaterNumber) + "'," + omodel.HSourceID.ToString() + ","
                          + "'" + SqlText(omodel.HSourceNumber) + "'," + omodel.HUnitID.ToString() + ",'" + SqlText(omodel.HUnitNumber) + "',"
                          + omodel.HWorkerID.ToString() + ",'" + SqlText(omodel.HWorkerNumber) + "'," + omodel.HGroupID.ToString() + ","
                          + "'" + SqlText(omodel.HGroupNumber) + "'," + omodel.HYX.ToString() + "," + omodel.HWorkQty.ToString() + ","
                          + omodel.HWorkTimes.ToString() + "," + omodel.HReadyQty.ToString() + ",'" + omodel.HPlanBeginDate.ToShortDateString() + "',"
                          + "'" + omodel.HPlanEndDate.ToShortDateString() + "','" + omodel.HLastBeginDate.ToShortDateString() + "','" + omodel.HLastEndDate.ToShortDateString() + "',"
                          + omodel.HPlanQty.ToString() + "," + omodel.HProcID.ToString() + "," + omodel.HProdTimes.ToString() + ","
                          + "" + omodel.HRelationQty.ToString() + "," + Convert.ToString(omodel.HKTQ == true ? 1 : 0) + "," + omodel.HOrderNeedQty.ToString() + ","
                          + "" + omodel.HReadyTimes.ToString() + "," + omodel.HSourceInterID.ToString() + "," + omodel.HSourceEntryID.ToString() + ",'" + SqlText(omodel.HSourceBillNo) + "','" + SqlText(omodel.HSourceBillType) + "',"
                          + "" + omodel.HICMOInterID.ToString() + ",'" + SqlText(omodel.HICMOBillNo) + "','" + omodel.HOrderCommitDate.ToShortDateString() + "',"
                          + "" + omodel.HProcPlanInterID.ToString() + "," + omodel.HProcPlanEntryID.ToString() + ",'" + SqlText(omodel.HProcPlanBillNo) + "','" + SqlText(omodel.HSeOrderBillNo) + "'," + omodel.HSeOrderInterID.ToString() + ","
                          + "" + omodel.HSeOrderEntryID.ToString() + "," + HRelationInterID.ToString() + ","
                     + "" + omodel.HSplitPlanQty.ToString() + "," + omodel.HSplitRelationQty.ToString() + ",'" + SqlText(omodel.HSplitNO) + "'"
                     + "," + Convert.ToString(omodel.HLocked == true ? 1 : 0) + "," + omodel.HSourceQty.ToString()
                      + ") ");
                    // Only the lines whose HInterID is this header's HInterID are written under it.
                    foreach (Model.ClsSc_WorkBillMonthSortBillSub sModel in DetailColl.Where(d => d.HInterID == omodel.HInterID))
                    {
                        // The line takes its HInterID from the header being written, not from the
                        // line model; because of the Where filter above, the two values are equal.
                        // Only the listed columns are set, so HCloseMan and HCloseType on the
                        // model are not stored. HBTimes and HETimes go through ClsPub.isDate and
                        // are then written as quoted text.
                        oCn.RunProc("Insert into Sc_WorkBillMonthSortBillSub  (HInterID,HEntryID,HLocked,"
                            + "HMasterDate,HDate,"
                            + "HQty,HTimes,HUseTimes,"
                            + "HStatusTag,HiForeColor,HiBackColor,"
                           + "HRemark,HRelationInterID,HBTimes,HETimes) values(" + omodel.HInterID.ToString() + "," + sModel.HEntryID.ToString() + "," + Convert.ToString(sModel.HLocked == true ? 1 : 0) + ","
                           + "'" + sModel.HMasterDate.ToShortDateString() + "','" + sModel.HDate.ToShortDateString() + "'," + sModel.HQty.ToString() + "," + sModel.HTimes.ToString() + "," + sModel.HUseTimes.ToString() + ","
                           + "" + sModel.HStatusTag.ToString() + "," + sModel.HiForeColor.ToString() + "," + sModel.HiBackColor.ToString() + ",'" + SqlText(sModel.HRemark) + "'," + HRelationInterID.ToString() + ",'" + ClsPub.isDate(sModel.HBTimes).ToString() + "','" + ClsPub.isDate(sModel.HETimes).ToString() + "') ");

                    }
                }
                // The message is set before Commit. If Commit throws, the catch block replaces it
                // with the exception text.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                // Rethrowing means callers must catch the exception; this method returns false on
                // no path.
                throw ex;

            }
        }

        /// <summary>
        /// lngBillKey is a relation number, so every header that carries it is loaded, not a single
        /// bill. Returns false with a message when no header matches or when any query or
        /// conversion throws. In the error case MainColl and DetailColl may hold only the rows read
        /// before the failure.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet odata;
                // Rows are read from the view h_v_Sc_WorkBillMonthSortBillMain. The HDeleteMan=''
                // filter keeps only headers with an empty delete marker, so any header with a name
                // recorded there is skipped.
                odata = oCn.RunProcReturn("Select * from h_v_Sc_WorkBillMonthSortBillMain Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "Sc_WorkBillMonthSortBillMain");
                // The method returns here before the lists are cleared, so when nothing is found
                // MainColl and DetailColl keep whatever an earlier call left in them.
                if (odata.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Both collections are cleared here; the lines of every locked header are then added.
                MainColl.Clear(); DetailColl.Clear();

                // Each view row is mapped column by column through the ClsPub conversion helpers.
                // A column missing from the view makes the indexer throw, which ends in the catch
                // block.
                for (int i = 0; i < odata.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_WorkBillMonthSortBillMain myModel = new Model.ClsSc_WorkBillMonthSortBillMain();
                    myModel.HInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HInterID"]);
                    myModel.HBillNo = odata.Tables[0].Rows[i]["HBillNo"].ToString().Trim();
                    myModel.HDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HDate"]);
                    myModel.HYear = ClsPub.isLong(odata.Tables[0].Rows[i]["HYear"]);
                    myModel.HPeriod = ClsPub.isLong(odata.Tables[0].Rows[i]["HPeriod"]);
                    myModel.HCheckItemNowID = ClsPub.isLong(odata.Tables[0].Rows[i]["HCheckItemNowID"]);
                    myModel.HCheckItemNextID = ClsPub.isLong(odata.Tables[0].Rows[i]["HCheckItemNextID"]);
                    myModel.HCheckFlowID = ClsPub.isLong(odata.Tables[0].Rows[i]["HCheckFlowID"]);
                    myModel.HRemark = odata.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    myModel.HBillStatus = ClsPub.isInt(odata.Tables[0].Rows[i]["HBillStatus"]);
                    myModel.HBillType = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HBillType"]);
                    myModel.HBillSubType = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HBillSubType"]);
                    myModel.HMaker = odata.Tables[0].Rows[i]["HMaker"].ToString().Trim();
                    // The maker, updater, checker, closer and deleter dates are kept as trimmed
                    // strings, not converted to dates like HDate.
                    myModel.HMakeDate = odata.Tables[0].Rows[i]["HMakeDate"].ToString().Trim();
                    myModel.HUpDateDate = odata.Tables[0].Rows[i]["HUpDateDate"].ToString().Trim();
                    myModel.HUpDater = odata.Tables[0].Rows[i]["HUpDater"].ToString().Trim();
                    myModel.HBackDate = odata.Tables[0].Rows[i]["HBackDate"].ToString().Trim();
                    myModel.HBacker = odata.Tables[0].Rows[i]["HBacker"].ToString().Trim();
                    myModel.HCheckDate = odata.Tables[0].Rows[i]["HCheckDate"].ToString().Trim();
                    myModel.HChecker = odata.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    myModel.HCloseDate = odata.Tables[0].Rows[i]["HCloseDate"].ToString().Trim();
                    myModel.HCloseMan = odata.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    myModel.HDeleteDate = odata.Tables[0].Rows[i]["HDeleteDate"].ToString().Trim();
                    myModel.HDeleteMan = odata.Tables[0].Rows[i]["HDeleteMan"].ToString().Trim();
                    myModel.HICMOStatus = ClsPub.isLong(odata.Tables[0].Rows[i]["HICMOStatus"]);
                    myModel.HDeptID = ClsPub.isLong(odata.Tables[0].Rows[i]["HDeptID"]);
                    myModel.HDeptNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HDeptNumber"]);
                    myModel.HMaterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HMaterID"]);
                    myModel.HMaterNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HMaterNumber"]);
                    myModel.HSourceID = ClsPub.isLong(odata.Tables[0].Rows[i]["HSourceID"]);
                    myModel.HSourceNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSourceNumber"]);
                    myModel.HUnitID = ClsPub.isLong(odata.Tables[0].Rows[i]["HUnitID"]);
                    myModel.HUnitNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HUnitNumber"]);
                    myModel.HWorkerID = ClsPub.isLong(odata.Tables[0].Rows[i]["HWorkerID"]);
                    myModel.HWorkerNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HWorkerNumber"]);
                    myModel.HGroupID = ClsPub.isLong(odata.Tables[0].Rows[i]["HGroupID"]);
                    myModel.HGroupNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HGroupNumber"]);
                    myModel.HYX = ClsPub.isLong(odata.Tables[0].Rows[i]["HYX"]);
                    // HSourceQty is read here; ShowBillByICMO does not read it, so headers loaded
                    // that way keep whatever value the model gives it on construction.
                    myModel.HSourceQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HSourceQty"]);

                    myModel.HWorkQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HWorkQty"]);
                    myModel.HWorkTimes = ClsPub.isDoule(odata.Tables[0].Rows[i]["HWorkTimes"]);
                    myModel.HReadyQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HReadyQty"]);
                    myModel.HPlanBeginDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HPlanBeginDate"]);
                    myModel.HPlanEndDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HPlanEndDate"]);
                    myModel.HLastBeginDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HLastBeginDate"]);
                    myModel.HLastEndDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HLastEndDate"]);
                    myModel.HPlanQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HPlanQty"]);
                    myModel.HProcID = ClsPub.isLong(odata.Tables[0].Rows[i]["HProcID"]);
                    myModel.HProdTimes = ClsPub.isDoule(odata.Tables[0].Rows[i]["HProdTimes"]);
                    myModel.HRelationQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HRelationQty"]);
                    myModel.HKTQ = ClsPub.isBool(odata.Tables[0].Rows[i]["HKTQ"]);
                    myModel.HReadyTimes = ClsPub.isDoule(odata.Tables[0].Rows[i]["HReadyTimes"]);
                    myModel.HOrderNeedQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HOrderNeedQty"]);
                    myModel.HSourceInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HSourceInterID"]);
                    myModel.HSourceEntryID = ClsPub.isLong(odata.Tables[0].Rows[i]["HSourceEntryID"]);
                    myModel.HSourceBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSourceBillNo"]);
                    myModel.HSourceBillType = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSourceBillType"]);
                    myModel.HICMOInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HICMOInterID"]);
                    myModel.HICMOBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HICMOBillNo"]);
                    myModel.HOrderCommitDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HOrderCommitDate"]);
                    myModel.HProcPlanInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HProcPlanInterID"]);
                    myModel.HProcPlanEntryID = ClsPub.isLong(odata.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    myModel.HProcPlanBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    myModel.HSeOrderBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    myModel.HSeOrderInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HSeOrderInterID"]);
                    myModel.HSeOrderEntryID = ClsPub.isLong(odata.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    myModel.HRelationInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HRelationInterID"]);
                    myModel.HSplitPlanQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HSplitPlanQty"]);
                    myModel.HSplitRelationQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HSplitRelationQty"]);
                    myModel.HSplitNO = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSplitNO"]);
                    myModel.HLocked = ClsPub.isBool(odata.Tables[0].Rows[i]["HLocked"]);

                    // Detail lines are read only for locked headers, so after the loop DetailColl
                    // holds the lines of every locked header.
                    if (myModel.HLocked == true)
                    {

                        // One extra query runs for each locked header, with lines ordered by
                        // HEntryID. For example, five headers of which two are locked cost one
                        // view query plus two line queries.
                        DataSet sdata = oCn.RunProcReturn("Select * from Sc_WorkBillMonthSortBillSub Where HInterID=" + myModel.HInterID.ToString() + " order by HEntryID ", "Sc_WorkBillMonthSortBillSub");
                        for (int J = 0; J < sdata.Tables[0].Rows.Count; J++)
                        {
                            Model.ClsSc_WorkBillMonthSortBillSub sModel = new Model.ClsSc_WorkBillMonthSortBillSub();
                            sModel.HInterID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HInterID"]);
                            sModel.HEntryID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HEntryID"]);
                            sModel.HCloseMan = ClsPub.isStrNull(sdata.Tables[0].Rows[J]["HCloseMan"]);
                            sModel.HCloseType = ClsPub.isBool(sdata.Tables[0].Rows[J]["HCloseType"]);
                            sModel.HRemark = sdata.Tables[0].Rows[J]["HRemark"].ToString().Trim();
                            sModel.HLocked = ClsPub.isBool(sdata.Tables[0].Rows[J]["HLocked"]);
                            sModel.HMasterDate = ClsPub.isDate(sdata.Tables[0].Rows[J]["HMasterDate"]);
                            sModel.HDate = ClsPub.isDate(sdata.Tables[0].Rows[J]["HDate"]);
                            // Line quantities and times are converted with isLong, while header
                            // quantities above use isDoule. HBTimes and HETimes are not read in
                            // this method, unlike in ShowBillByProc.
                            sModel.HQty = ClsPub.isLong(sdata.Tables[0].Rows[J]["HQty"]);
                            sModel.HTimes = ClsPub.isLong(sdata.Tables[0].Rows[J]["HTimes"]);
                            sModel.HUseTimes = ClsPub.isLong(sdata.Tables[0].Rows[J]["HUseTimes"]);
                            sModel.HStatusTag = ClsPub.isLong(sdata.Tables[0].Rows[J]["HStatusTag"]);
                            sModel.HiForeColor = ClsPub.isLong(sdata.Tables[0].Rows[J]["HiForeColor"]);
                            sModel.HiBackColor = ClsPub.isLong(sdata.Tables[0].Rows[J]["HiBackColor"]);
                            sModel.HRelationInterID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HRelationInterID"]);
                            DetailColl.Add(sModel);
                        }
                    }

                    // The header is appended after its lines have been added to DetailColl, so
                    // both lists keep the view's row order.
                    MainColl.Add(myModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Errors are reported through sReturn and a false result rather than thrown,
                // unlike ShowBillByICMO.
                sReturn = ex.Message;
                return false;


            }


        }
        #region  显示生产工单拆分生产单
        /// <summary>
        /// Loads headers in the same way as ShowBill, but from the view
        /// h_v_Sc_WorkBillMonthSortBillMain_ICMO, and likewise reads lines only for locked headers.
        /// Unlike ShowBill, it does not read HSourceQty, and it rethrows any exception after
        /// setting sReturn. A not-found result still returns false without clearing the lists.
        /// </summary>
        public bool ShowBillByICMO(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet odata;
                odata = oCn.RunProcReturn("Select * from h_v_Sc_WorkBillMonthSortBillMain_ICMO Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "h_v_Sc_WorkBillMonthSortBillMain_ICMO");
                if (odata.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Clearing happens only after at least one header has been found, matching
                // ShowBill.
                MainColl.Clear(); DetailColl.Clear();

                for (int i = 0; i < odata.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_WorkBillMonthSortBillMain myModel = new Model.ClsSc_WorkBillMonthSortBillMain();
                    myModel.HInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HInterID"]);
                    myModel.HBillNo = odata.Tables[0].Rows[i]["HBillNo"].ToString().Trim();
                    myModel.HDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HDate"]);
                    myModel.HYear = ClsPub.isLong(odata.Tables[0].Rows[i]["HYear"]);
                    myModel.HPeriod = ClsPub.isLong(odata.Tables[0].Rows[i]["HPeriod"]);
                    myModel.HCheckItemNowID = ClsPub.isLong(odata.Tables[0].Rows[i]["HCheckItemNowID"]);
                    myModel.HCheckItemNextID = ClsPub.isLong(odata.Tables[0].Rows[i]["HCheckItemNextID"]);
                    myModel.HCheckFlowID = ClsPub.isLong(odata.Tables[0].Rows[i]["HCheckFlowID"]);
                    myModel.HRemark = odata.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    myModel.HBillStatus = ClsPub.isInt(odata.Tables[0].Rows[i]["HBillStatus"]);
                    myModel.HBillType = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HBillType"]);
                    myModel.HBillSubType = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HBillSubType"]);
                    myModel.HMaker = odata.Tables[0].Rows[i]["HMaker"].ToString().Trim();
                    myModel.HMakeDate = odata.Tables[0].Rows[i]["HMakeDate"].ToString().Trim();
                    myModel.HUpDateDate = odata.Tables[0].Rows[i]["HUpDateDate"].ToString().Trim();
                    myModel.HUpDater = odata.Tables[0].Rows[i]["HUpDater"].ToString().Trim();
                    myModel.HBackDate = odata.Tables[0].Rows[i]["HBackDate"].ToString().Trim();
                    myModel.HBacker = odata.Tables[0].Rows[i]["HBacker"].ToString().Trim();
                    myModel.HCheckDate = odata.Tables[0].Rows[i]["HCheckDate"].ToString().Trim();
                    myModel.HChecker = odata.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    myModel.HCloseDate = odata.Tables[0].Rows[i]["HCloseDate"].ToString().Trim();
                    myModel.HCloseMan = odata.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    myModel.HDeleteDate = odata.Tables[0].Rows[i]["HDeleteDate"].ToString().Trim();
                    myModel.HDeleteMan = odata.Tables[0].Rows[i]["HDeleteMan"].ToString().Trim();
                    myModel.HICMOStatus = ClsPub.isLong(odata.Tables[0].Rows[i]["HICMOStatus"]);
                    myModel.HDeptID = ClsPub.isLong(odata.Tables[0].Rows[i]["HDeptID"]);
                    myModel.HDeptNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HDeptNumber"]);
                    myModel.HMaterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HMaterID"]);
                    myModel.HMaterNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HMaterNumber"]);
                    myModel.HSourceID = ClsPub.isLong(odata.Tables[0].Rows[i]["HSourceID"]);
                    myModel.HSourceNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSourceNumber"]);
                    myModel.HUnitID = ClsPub.isLong(odata.Tables[0].Rows[i]["HUnitID"]);
                    myModel.HUnitNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HUnitNumber"]);
                    myModel.HWorkerID = ClsPub.isLong(odata.Tables[0].Rows[i]["HWorkerID"]);
                    myModel.HWorkerNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HWorkerNumber"]);
                    myModel.HGroupID = ClsPub.isLong(odata.Tables[0].Rows[i]["HGroupID"]);
                    myModel.HGroupNumber = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HGroupNumber"]);
                    myModel.HYX = ClsPub.isLong(odata.Tables[0].Rows[i]["HYX"]);

                    myModel.HWorkQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HWorkQty"]);
                    myModel.HWorkTimes = ClsPub.isDoule(odata.Tables[0].Rows[i]["HWorkTimes"]);
                    myModel.HReadyQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HReadyQty"]);
                    myModel.HPlanBeginDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HPlanBeginDate"]);
                    myModel.HPlanEndDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HPlanEndDate"]);
                    myModel.HLastBeginDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HLastBeginDate"]);
                    myModel.HLastEndDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HLastEndDate"]);
                    myModel.HPlanQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HPlanQty"]);
                    myModel.HProcID = ClsPub.isLong(odata.Tables[0].Rows[i]["HProcID"]);
                    myModel.HProdTimes = ClsPub.isDoule(odata.Tables[0].Rows[i]["HProdTimes"]);
                    myModel.HRelationQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HRelationQty"]);
                    myModel.HKTQ = ClsPub.isBool(odata.Tables[0].Rows[i]["HKTQ"]);
                    myModel.HReadyTimes = ClsPub.isDoule(odata.Tables[0].Rows[i]["HReadyTimes"]);
                    myModel.HOrderNeedQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HOrderNeedQty"]);
                    myModel.HSourceInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HSourceInterID"]);
                    myModel.HSourceEntryID = ClsPub.isLong(odata.Tables[0].Rows[i]["HSourceEntryID"]);
                    myModel.HSourceBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSourceBillNo"]);
                    myModel.HSourceBillType = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSourceBillType"]);
                    myModel.HICMOInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HICMOInterID"]);
                    myModel.HICMOBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HICMOBillNo"]);
                    myModel.HOrderCommitDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HOrderCommitDate"]);
                    myModel.HProcPlanInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HProcPlanInterID"]);
                    myModel.HProcPlanEntryID = ClsPub.isLong(odata.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    myModel.HProcPlanBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    myModel.HSeOrderBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    myModel.HSeOrderInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HSeOrderInterID"]);
                    myModel.HSeOrderEntryID = ClsPub.isLong(odata.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    myModel.HRelationInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HRelationInterID"]);
                    myModel.HSplitPlanQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HSplitPlanQty"]);
                    myModel.HSplitRelationQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HSplitRelationQty"]);
                    myModel.HSplitNO = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSplitNO"]);
                    // HLocked decides below whether this header's lines are read, so headers that
                    // are not locked have no entries in DetailColl after this call.
                    myModel.HLocked = ClsPub.isBool(odata.Tables[0].Rows[i]["HLocked"]);

                    if (myModel.HLocked == true)
                    {

                        // As in ShowBill, DetailColl ends up with the lines of every locked header.
                        DataSet sdata = oCn.RunProcReturn("Select * from Sc_WorkBillMonthSortBillSub Where HInterID=" + myModel.HInterID.ToString() + " order by HEntryID ", "Sc_WorkBillMonthSortBillSub");
                        for (int J = 0; J < sdata.Tables[0].Rows.Count; J++)
                        {
                            Model.ClsSc_WorkBillMonthSortBillSub sModel = new Model.ClsSc_WorkBillMonthSortBillSub();
                            sModel.HInterID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HInterID"]);
                            sModel.HEntryID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HEntryID"]);
                            sModel.HCloseMan = ClsPub.isStrNull(sdata.Tables[0].Rows[J]["HCloseMan"]);
                            sModel.HCloseType = ClsPub.isBool(sdata.Tables[0].Rows[J]["HCloseType"]);
                            sModel.HRemark = sdata.Tables[0].Rows[J]["HRemark"].ToString().Trim();
                            sModel.HLocked = ClsPub.isBool(sdata.Tables[0].Rows[J]["HLocked"]);
                            sModel.HMasterDate = ClsPub.isDate(sdata.Tables[0].Rows[J]["HMasterDate"]);
                            sModel.HDate = ClsPub.isDate(sdata.Tables[0].Rows[J]["HDate"]);
                            sModel.HQty = ClsPub.isLong(sdata.Tables[0].Rows[J]["HQty"]);
                            sModel.HTimes = ClsPub.isLong(sdata.Tables[0].Rows[J]["HTimes"]);
                            sModel.HUseTimes = ClsPub.isLong(sdata.Tables[0].Rows[J]["HUseTimes"]);
                            sModel.HStatusTag = ClsPub.isLong(sdata.Tables[0].Rows[J]["HStatusTag"]);
                            sModel.HiForeColor = ClsPub.isLong(sdata.Tables[0].Rows[J]["HiForeColor"]);
                            sModel.HiBackColor = ClsPub.isLong(sdata.Tables[0].Rows[J]["HiBackColor"]);
                            sModel.HRelationInterID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HRelationInterID"]);
                            DetailColl.Add(sModel);
                        }
                    }


                    MainColl.Add(myModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Callers of this method must handle exceptions; only the not-found case returns
                // false.
                throw ex;
            }
        }
        #endregion

        #region  显示预测
        /// <summary>
        /// Loads a distinct projection of the headers for a relation number. Rows that match on
        /// every projected column collapse into one, which carries the highest HInterID among them.
        /// </summary>
        public bool ShowBillByProc(long lngBillKey, ref string sReturn)
        {
            // Reads a reduced set of header columns. Columns that the query does not select, such
            // as HBillNo, HDeptID and HRelationInterID, stay as the model sets them on
            // construction.
            try
            {
                DataSet odata;
                // Every selected column except HInterID appears in the group by list. Two headers
                // that differ only in HInterID, for example 10 and 12, come back as one row
                // carrying 12. In that case only the lines of header 12 can reach DetailColl, and
                // header 10's lines are never read here.
                odata = oCn.RunProcReturn("Select hicmointerid,hicmobillno,"
                     + "hmaterid,hunitid,"
                     + "hplanqty,hprodtimes,HYX,"
                    + "hreadyqty,"
                    + "hplanbegindate,hplanenddate,hlastbegindate,hlastenddate,"
                    + "horderneedqty "
                    + ",hseorderbillno,"
                    + "HOrderCommitDate,"
                    + "HSourceBillNo,HSourceBillType,"
                    + "HLocked,HRemark,HHangUp,Horderlev,max(HInterID) HInterID"
                    + " from h_v_Sc_WorkBillMonthSortBillMain Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString()
                    + " group by hicmointerid,hicmobillno,hmaterid,hunitid,hplanqty,hprodtimes,HYX,hreadyqty,"
                    + "hplanbegindate,hplanenddate,hlastbegindate,hlastenddate,horderneedqty,hseorderbillno,"
                    + "HOrderCommitDate,HSourceBillNo,HSourceBillType,HLocked,HRemark,HHangUp,Horderlev", "Sc_WorkBillMonthSortBillMain");
                // As in ShowBill, an empty result leaves the existing list contents in place.
                if (odata.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                MainColl.Clear(); DetailColl.Clear();

                for (int i = 0; i < odata.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_WorkBillMonthSortBillMain myModel = new Model.ClsSc_WorkBillMonthSortBillMain();
                    // This is the MAX(HInterID) of the group, so it identifies only one of the
                    // collapsed headers.
                    myModel.HInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HInterID"]);
                    myModel.HRemark = odata.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    myModel.HMaterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HMaterID"]);
                    myModel.HUnitID = ClsPub.isLong(odata.Tables[0].Rows[i]["HUnitID"]);

                    myModel.HYX = ClsPub.isLong(odata.Tables[0].Rows[i]["HYX"]);
                    myModel.HReadyQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HReadyQty"]);
                    myModel.HPlanBeginDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HPlanBeginDate"]);
                    myModel.HPlanEndDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HPlanEndDate"]);
                    myModel.HLastBeginDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HLastBeginDate"]);
                    myModel.HLastEndDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HLastEndDate"]);
                    myModel.HPlanQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HPlanQty"]);
                    myModel.HProdTimes = ClsPub.isDoule(odata.Tables[0].Rows[i]["HProdTimes"]);
                    myModel.HOrderNeedQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HOrderNeedQty"]);
                    myModel.HSourceBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSourceBillNo"]);
                    myModel.HSourceBillType = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSourceBillType"]);
                    myModel.HICMOBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HICMOBillNo"]);
                    myModel.HICMOInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HICMOInterID"]);

                    myModel.HOrderCommitDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HOrderCommitDate"]);
                    myModel.HSeOrderBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    myModel.HLocked = ClsPub.isBool(odata.Tables[0].Rows[i]["HLocked"]);
                    myModel.HHangUp = ClsPub.isBool(odata.Tables[0].Rows[i]["HHangUp"]);
                    // HHangUp and Horderlev are read in the two ShowBillByProc methods but not in
                    // ShowBill or ShowBillByICMO.
                    myModel.Horderlev = ClsPub.isStrNull(odata.Tables[0].Rows[i]["Horderlev"]);

                    // HInterID is read from the grouped query above, so the detail query below
                    // filters on that header's id. As in ShowBill, DetailColl gets the lines of
                    // every locked header.
                    if (myModel.HLocked == true)
                    {

                        // This line query has no order by, so line order is whatever the database
                        // returns. This method also reads HBTimes and HETimes, which ShowBill does
                        // not.
                        DataSet sdata = oCn.RunProcReturn("Select * from Sc_WorkBillMonthSortBillSub Where HInterID=" + myModel.HInterID.ToString(), "Sc_WorkBillMonthSortBillSub");
                        for (int J = 0; J < sdata.Tables[0].Rows.Count; J++)
                        {
                            Model.ClsSc_WorkBillMonthSortBillSub sModel = new Model.ClsSc_WorkBillMonthSortBillSub();
                            sModel.HInterID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HInterID"]);
                            sModel.HEntryID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HEntryID"]);
                            sModel.HCloseMan = ClsPub.isStrNull(sdata.Tables[0].Rows[J]["HCloseMan"]);
                            sModel.HCloseType = ClsPub.isBool(sdata.Tables[0].Rows[J]["HCloseType"]);
                            sModel.HRemark = sdata.Tables[0].Rows[J]["HRemark"].ToString().Trim();
                            sModel.HLocked = ClsPub.isBool(sdata.Tables[0].Rows[J]["HLocked"]);
                            sModel.HMasterDate = ClsPub.isDate(sdata.Tables[0].Rows[J]["HMasterDate"]);
                            sModel.HDate = ClsPub.isDate(sdata.Tables[0].Rows[J]["HDate"]);
                            sModel.HBTimes = ClsPub.isDate(sdata.Tables[0].Rows[J]["HBTimes"]);
                            sModel.HETimes = ClsPub.isDate(sdata.Tables[0].Rows[J]["HETimes"]);
                            sModel.HQty = ClsPub.isLong(sdata.Tables[0].Rows[J]["HQty"]);
                            sModel.HTimes = ClsPub.isLong(sdata.Tables[0].Rows[J]["HTimes"]);
                            sModel.HUseTimes = ClsPub.isLong(sdata.Tables[0].Rows[J]["HUseTimes"]);
                            sModel.HStatusTag = ClsPub.isLong(sdata.Tables[0].Rows[J]["HStatusTag"]);
                            sModel.HiForeColor = ClsPub.isLong(sdata.Tables[0].Rows[J]["HiForeColor"]);
                            sModel.HiBackColor = ClsPub.isLong(sdata.Tables[0].Rows[J]["HiBackColor"]);
                            sModel.HRelationInterID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HRelationInterID"]);
                            DetailColl.Add(sModel);
                        }
                    }

                    MainColl.Add(myModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // As in ShowBill, errors give false with the exception message, and the lists may
                // be partly filled.
                return false;


            }


        }
        /// <summary>
        /// Like ShowBillByProc, but with a row for each header. It reads the detail lines of every
        /// header, locked or not, gathered into one list.
        /// </summary>
        public bool ShowBillByProc_t(long lngBillKey, ref string sReturn)
        {
            // Selects HinterID directly with no grouping, so each header of the relation number
            // yields its own model. Line reads are not gated by HLocked.
            try
            {
                DataSet odata;
                odata = oCn.RunProcReturn("Select  HinterID,hicmointerid,hicmobillno,"
                     + "hmaterid,hunitid,"
                     + "hplanqty,hprodtimes,HYX,"
                    + "hreadyqty,"
                    + "hplanbegindate,hplanenddate,hlastbegindate,hlastenddate,"
                    + "horderneedqty "
                    + ",hseorderbillno,"
                    + "HOrderCommitDate,"
                    + "HSourceBillNo,HSourceBillType,"
                    + "HLocked,HRemark,HHangUp,Horderlev"
                    + " from h_v_Sc_WorkBillMonthSortBillMain Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "Sc_WorkBillMonthSortBillMain");
                if (odata.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                MainColl.Clear(); DetailColl.Clear();
                for (int i = 0; i < odata.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_WorkBillMonthSortBillMain myModel = new Model.ClsSc_WorkBillMonthSortBillMain();
                    myModel.HInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HInterID"]);
                    myModel.HRemark = odata.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    myModel.HMaterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HMaterID"]);
                    myModel.HUnitID = ClsPub.isLong(odata.Tables[0].Rows[i]["HUnitID"]);

                    myModel.HYX = ClsPub.isLong(odata.Tables[0].Rows[i]["HYX"]);
                    myModel.HReadyQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HReadyQty"]);
                    myModel.HPlanBeginDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HPlanBeginDate"]);
                    myModel.HPlanEndDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HPlanEndDate"]);
                    myModel.HLastBeginDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HLastBeginDate"]);
                    myModel.HLastEndDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HLastEndDate"]);
                    myModel.HPlanQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HPlanQty"]);
                    myModel.HProdTimes = ClsPub.isDoule(odata.Tables[0].Rows[i]["HProdTimes"]);
                    myModel.HOrderNeedQty = ClsPub.isDoule(odata.Tables[0].Rows[i]["HOrderNeedQty"]);
                    myModel.HSourceBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSourceBillNo"]);
                    myModel.HSourceBillType = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSourceBillType"]);
                    myModel.HICMOBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HICMOBillNo"]);
                    myModel.HICMOInterID = ClsPub.isLong(odata.Tables[0].Rows[i]["HICMOInterID"]);

                    myModel.HOrderCommitDate = ClsPub.isDate(odata.Tables[0].Rows[i]["HOrderCommitDate"]);
                    myModel.HSeOrderBillNo = ClsPub.isStrNull(odata.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    myModel.HLocked = ClsPub.isBool(odata.Tables[0].Rows[i]["HLocked"]);
                    myModel.HHangUp = ClsPub.isBool(odata.Tables[0].Rows[i]["HHangUp"]);
                    myModel.Horderlev = ClsPub.isStrNull(odata.Tables[0].Rows[i]["Horderlev"]);
                    // Lines are ordered by HMakeDate rather than HEntryID, and this query runs for
                    // every header. Ten headers therefore cost eleven queries in total.
                    DataSet sdata = oCn.RunProcReturn("Select * from Sc_WorkBillMonthSortBillSub Where HInterID=" + myModel.HInterID.ToString() + " order by HMakeDate", "Sc_WorkBillMonthSortBillSub");
                    for (int J = 0; J < sdata.Tables[0].Rows.Count; J++)
                    {
                        Model.ClsSc_WorkBillMonthSortBillSub sModel = new Model.ClsSc_WorkBillMonthSortBillSub();
                        sModel.HInterID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HInterID"]);
                        sModel.HEntryID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HEntryID"]);
                        sModel.HCloseMan = ClsPub.isStrNull(sdata.Tables[0].Rows[J]["HCloseMan"]);
                        sModel.HCloseType = ClsPub.isBool(sdata.Tables[0].Rows[J]["HCloseType"]);
                        sModel.HRemark = sdata.Tables[0].Rows[J]["HRemark"].ToString().Trim();
                        sModel.HLocked = ClsPub.isBool(sdata.Tables[0].Rows[J]["HLocked"]);
                        sModel.HMasterDate = ClsPub.isDate(sdata.Tables[0].Rows[J]["HMasterDate"]);
                        sModel.HDate = ClsPub.isDate(sdata.Tables[0].Rows[J]["HDate"]);
                        sModel.HBTimes = ClsPub.isDate(sdata.Tables[0].Rows[J]["HBTimes"]);
                        sModel.HETimes = ClsPub.isDate(sdata.Tables[0].Rows[J]["HETimes"]);
                        sModel.HQty = ClsPub.isLong(sdata.Tables[0].Rows[J]["HQty"]);
                        sModel.HTimes = ClsPub.isLong(sdata.Tables[0].Rows[J]["HTimes"]);
                        sModel.HUseTimes = ClsPub.isLong(sdata.Tables[0].Rows[J]["HUseTimes"]);
                        sModel.HStatusTag = ClsPub.isLong(sdata.Tables[0].Rows[J]["HStatusTag"]);
                        sModel.HiForeColor = ClsPub.isLong(sdata.Tables[0].Rows[J]["HiForeColor"]);
                        sModel.HiBackColor = ClsPub.isLong(sdata.Tables[0].Rows[J]["HiBackColor"]);
                        sModel.HRelationInterID = ClsPub.isLong(sdata.Tables[0].Rows[J]["HRelationInterID"]);
                        DetailColl.Add(sModel);
                    }
                    // As in the other loaders, a header is appended after its lines, and both
                    // lists follow the view's row order.
                    MainColl.Add(myModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Errors give false and the exception message, with the lists possibly partly
                // filled.
                return false;


            }


        }

        #endregion

        #region  删除预测单
        /// <summary>
        /// Passes the current user name and the department id to h_p_Sc_DeleteWorkAutoBillList; the
        /// returned data set is not read. The result is true whenever the call does not throw. It
        /// is false on any exception, and the error text is discarded because there is no sReturn
        /// parameter.
        /// </summary>
        public bool DeleteBillUnlock(long sDeptID)
        {
            try
            {
                DataSet odate = oCn.RunProcReturn("exec h_p_Sc_DeleteWorkAutoBillList  '" + SqlText(ClsPub.CurUserName) + "'," + sDeptID.ToString(), "h_p_Sc_DeleteWorkAutoBillList");
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        #endregion

        #region  获取关联号
        /// <summary>
        /// Returns the largest relation number among headers of the department whose delete marker
        /// is empty. isnull turns "no such header" into 0, and the catch block also returns 0, so a
        /// caller cannot tell an empty department from a failed query.
        /// </summary>
        public long GetRelationInterIDByDept(long sDeptID)
        {
            try
            {
                DataSet odata;
                odata = oCn.RunProcReturn("Select isnull(max(HRelationInterID),0) HRelationInterID  from Sc_WorkBillMonthSortBillMain Where HDeptID=" + sDeptID.ToString() + "  and Hdeleteman='' ", "Sc_WorkBillMonthSortBillMain");
                // An aggregate query without group by yields exactly one row, so in practice this
                // guard passes and the isnull result is returned.
                if (odata.Tables[0].Rows.Count == 0) return 0;
                return ClsPub.isLong(odata.Tables[0].Rows[0]["HRelationInterID"]);

            }
            catch (Exception ex)
            {
                return 0;


            }

        }
        #endregion
        #region  获取关联号
        /// <summary>
        /// Same as GetRelationInterIDByDept, but only headers whose HMaker equals the current user
        /// count. For example, if another user made relation 9 in the department and this user's
        /// latest is 7, the result is 7.
        /// </summary>
        public long GetRelationInterIDByDeptUser(long sDeptID)
        {
            try
            {
                DataSet odata;
                odata = oCn.RunProcReturn("Select isnull(max(HRelationInterID),0) HRelationInterID  from Sc_WorkBillMonthSortBillMain Where HDeptID=" + sDeptID.ToString() + " and HMaker='" + SqlText(Pub_Class.ClsPub.CurUserName) + "' and Hdeleteman='' ", "Sc_WorkBillMonthSortBillMain");
                if (odata.Tables[0].Rows.Count == 0) return 0;
                return ClsPub.isLong(odata.Tables[0].Rows[0]["HRelationInterID"]);

            }
            catch (Exception ex)
            {
                return 0;


            }

        }
        #endregion

        #region  获取物料资源统计量
        /// <summary>
        /// Runs h_p_Sc_SetSourceStockInQty for the order id and source id and copies RelationQty
        /// and SplitRelationQty from the first result row into the ref parameters as float. When
        /// there is no row or the call throws, both outputs are set to 0 and false is returned, so
        /// callers always get defined values.
        /// </summary>
        public bool GetSourceRelationQty(long ICMOInterID, long sSourceID, ref float RelationQty, ref float SplitRelationQty)
        {

            try
            {
                DataSet odata;
                // The stored procedure's result is read only from Tables[0]. Only the first row is
                // used, so any further rows are ignored.
                odata = oCn.RunProcReturn("exec h_p_Sc_SetSourceStockInQty " + ICMOInterID.ToString() + "," + sSourceID.ToString(), "xt_xtgnb");
                if (odata.Tables[0].Rows.Count == 0)
                {
                    RelationQty = 0;
                    SplitRelationQty = 0;
                    return false;
                }
                RelationQty = ClsPub.isSingle(odata.Tables[0].Rows[0]["RelationQty"]);
                SplitRelationQty = ClsPub.isSingle(odata.Tables[0].Rows[0]["SplitRelationQty"]);
                return true;
            }
            catch (Exception ex)
            {
                RelationQty = 0;
                SplitRelationQty = 0;
                return false;


            }

        }
        #endregion
        #region  获取资源统计量
        /// <summary>
        /// Returns HWorkQty from the first row of h_p_Sc_SetSourceWorkQty for the material, process
        /// and source ids, as float. It returns 0 both when the procedure returns no row and when
        /// it throws.
        /// </summary>
        public float GetSourceWorkQty(long sMaterID, long sProcID, long sSourceID)
        {
            try
            {
                DataSet odata;
                odata = oCn.RunProcReturn("exec h_p_Sc_SetSourceWorkQty " + sMaterID.ToString() + "," + sProcID.ToString() + "," + sSourceID.ToString(), "xt_xtgnb");
                if (odata.Tables[0].Rows.Count == 0) return 0;
                return ClsPub.isSingle(odata.Tables[0].Rows[0]["HWorkQty"]);

            }
            catch (Exception ex)
            {
                return 0;


            }
        }
        /// <summary>
        /// The IsNew value is never read: choosing this overload, with true or false, runs
        /// h_p_Sc_SetSourceWorkQty_New instead of h_p_Sc_SetSourceWorkQty. The return rules are the
        /// same as in the three-argument version.
        /// </summary>
        public float GetSourceWorkQty(long sMaterID, long sProcID, long sSourceID, bool IsNew)
        {
            try
            {
                DataSet odata;
                odata = oCn.RunProcReturn("exec h_p_Sc_SetSourceWorkQty_New " + sMaterID.ToString() + "," + sProcID.ToString() + "," + sSourceID.ToString(), "xt_xtgnb");
                if (odata.Tables[0].Rows.Count == 0) return 0;
                return ClsPub.isSingle(odata.Tables[0].Rows[0]["HWorkQty"]);

            }
            catch (Exception ex)
            {
                return 0;


            }

        }

        #endregion

        #region  生产订单领料齐套
        /// <summary>
        /// Runs h_p_Sc_SetICMOStatus_ReadyMater with the source id, source inter id, date, status
        /// and current user inside its own transaction. The date is passed as ToShortDateString
        /// text, so the time of day is dropped. On failure it rolls back, puts the message in
        /// sReturn and returns false without throwing.
        /// </summary>
        public bool Sub_SetStatusByInfo(long lSourceID, long lSourceInterID, DateTime dDate, long HStatus, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_Sc_SetICMOStatus_ReadyMater " + lSourceID.ToString() + "," + lSourceInterID.ToString() + ",'" + dDate.ToShortDateString() + "'," + HStatus.ToString() + ",'" + SqlText(Pub_Class.ClsPub.CurUserName) + "'");
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }

        }
        #endregion

        #region  生产订单开工齐套
        /// <summary>
        /// Same pattern as Sub_SetStatusByInfo, but it calls h_p_Sc_SetICMOStatus_ReadyStart. The
        /// transaction covers only this one procedure call.
        /// </summary>
        public bool Sub_SetStartByInfo(long lSourceID, long lSourceInterID, DateTime dDate, long HStatus, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_Sc_SetICMOStatus_ReadyStart " + lSourceID.ToString() + "," + lSourceInterID.ToString() + ",'" + dDate.ToShortDateString() + "'," + HStatus.ToString() + ",'" + SqlText(Pub_Class.ClsPub.CurUserName) + "'");
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }
        }
        #endregion

        #region  挂起
        /// <summary>
        /// Returns false when no header row has this production order id, or when a query throws.
        /// The existence check has no HDeleteMan filter, so a header with a delete marker still
        /// counts.
        /// </summary>
        public bool SetICMOBill_HangUp(long HICMOInterID)
        {
            try
            {
                DataSet odate = oCn.RunProcReturn("Select  * from Sc_WorkBillMonthSortBillMain Where  hicmointerid=" + HICMOInterID.ToString() + "", "Sc_WorkBillMonthSortBillMain");
                if (odate.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // Sets HHangUp to 1 on every header of the production order, not just one row. The
                // update runs through RunProcReturn and is not wrapped in a transaction here.
                oCn.RunProcReturn("update Sc_WorkBillMonthSortBillMain set HHangUp=1 Where  hicmointerid=" + HICMOInterID.ToString() + "", "Sc_WorkBillMonthSortBillMain");
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion
        #region  解挂
        /// <summary>
        /// Proceeds only if at least one header of the order currently has HHangUp=1. It returns
        /// false when none does, so calling it twice gives true and then false.
        /// </summary>
        public bool SetICMOBill_UnHangUp(long HICMOInterID)
        {
            try
            {
                DataSet odate = oCn.RunProcReturn("Select  * from Sc_WorkBillMonthSortBillMain Where HHangUp=1 and hicmointerid=" + HICMOInterID.ToString() + "", "Sc_WorkBillMonthSortBillMain");
                if (odate.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // Clears HHangUp on every header of the production order, including rows that were
                // not hung.
                oCn.RunProcReturn("update Sc_WorkBillMonthSortBillMain set HHangUp=0 Where  hicmointerid=" + HICMOInterID.ToString() + "", "Sc_WorkBillMonthSortBillMain");
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion

    }

}
