/*
 * Reads a process plan bill. ShowBill loads the Sc_ProcessPlanMain row for a key into omodel and
 * its Sc_ProcessPlanSub rows into DetailColl, one model object per row in ascending HEntryID
 * order. DeleteBill2 is not on that path: it sends a single update to the ICMO table through
 * oK3Cn, a different connection from the oCn that ShowBill uses, with no transaction and no error
 * handling. The constructor sets the table names, report title and bill type code kept on the
 * instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsSc_ProcessPlan : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded plan. ShowBill overwrites each field it reads, including the
        /// material and unit numbers stored beside their IDs.
        /// </summary>
        public Model.ClsSc_ProcessPlanMain omodel = new Model.ClsSc_ProcessPlanMain();
        /// <summary>
        /// Entries of the loaded plan in ascending HEntryID order, cleared and refilled by each
        /// ShowBill that finds the header.
        /// </summary>
        public List<Model.ClsSc_ProcessPlanSub> DetailColl = new List<Model.ClsSc_ProcessPlanSub>();
        public ClsSc_ProcessPlan()
            : base()
        {
            // Table names for the base class. The main and sub keys match the tables ShowBill
            // queries, and the three extra sub keys are left empty.
            MvarItemKeySub = "Sc_ProcessPlanSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcessPlanMain";
            MvarReportTitle = "工序计划单";
            // Bill type code kept on the instance; this class's own SQL does not use it.
            BillType = "3715";
        }
        ~ClsSc_ProcessPlan()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Sets FCardClosed on the ICMO row whose finterid equals lngBillKey, using oK3Cn rather
        /// than oCn. sReturn is never assigned. The method returns true unless RunProc throws, and
        /// there is no catch, so an exception reaches the caller unchanged.
        /// </summary>
        public bool DeleteBill2(long lngBillKey, ref string sReturn)
        {
          oK3Cn.RunProc("update ICMO set FCardClosed=1059 where finterid=" + lngBillKey.ToString());
            return true;
        }
        /// <summary>
        /// Loads the header and entries for lngBillKey. It returns false with a message when the
        /// header is missing and true after both are loaded. On any error it sets sReturn to the
        /// message and rethrows.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            DataSet oData;
            try
            {
                oData = oCn.RunProcReturn("Select * from Sc_ProcessPlanMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessPlanMain");

                // Returns before the sub query runs, so a missing header leaves both omodel and
                // DetailColl holding the previous bill.
                if (oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //单据头....

                omodel.HYear = ClsPub.isLong(oData.Tables[0].Rows[0]["HYear"]);
                // Only row 0 is used. IDs, year and period go through isLong, text through
                // isStrNull, HBillStatus through isInt and HPlanQty through isDoule.
                omodel.HPeriod = ClsPub.isLong(oData.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillNo"]);
                omodel.HBillStatus = ClsPub.isInt(oData.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HICMOInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HMaterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HMaterID"]);
                // The material and unit numbers are stored in the main row next to their IDs and
                // read as text, so omodel carries both without a second lookup.
                omodel.HMaterNumber = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HUnitID = ClsPub.isLong(oData.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HPlanQty = ClsPub.isDoule(oData.Tables[0].Rows[0]["HPlanQty"]);
                // Planned start and end dates are converted with isDate, unlike the audit dates
                // further down, which stay strings.
                omodel.HPlanBeginDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HExplanation"]);
                omodel.HRemark = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HRemark"]);
                
                omodel.HInnerBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HInnerBillNo"]);
                
                // The audit and close columns are kept as strings even where they hold dates; only
                // HCloseType is converted to a bool.
                omodel.HBacker = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBackDate"]);
                omodel.HChecker = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HMaker = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDater = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HUpDater"]);
                omodel.HUpDateDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HUpDateDate"]);

                omodel.HCloseMan = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HCloseMan"]);
                omodel.HCloseDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HCloseDate"]);
                omodel.HCloseType = ClsPub.isBool(oData.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteMan = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HDeleteMan"]);
                omodel.HDeleteDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HDeleteDate"]);


                //单据体....
                oData = oCn.RunProcReturn("Select *   from Sc_ProcessPlanSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcessPlanSub");
                
                // Runs after the sub query has returned, so if that query throws, the old entries
                // stay in the list.
                DetailColl.Clear();

                // Adds one model per returned row in query order. With entries 3, 1, 2 stored in
                // the table, DetailColl ends as 1, 2, 3. Zero rows leave it empty.
                for (int i = 0; i < oData.Tables[0].Rows.Count; i++)
                {
                    // A new object on each pass, so list items share no state.
                    Model.ClsSc_ProcessPlanSub ClsSc_ProcessPlanSub = new Model.ClsSc_ProcessPlanSub();
                    ClsSc_ProcessPlanSub.HInterID = ClsPub.isLong(oData.Tables[0].Rows[i]["HInterID"]);
                    // Every entry repeats the header key in HInterID, and HEntryID tells the
                    // entries of one bill apart.
                    ClsSc_ProcessPlanSub.HEntryID = ClsPub.isLong(oData.Tables[0].Rows[i]["HEntryID"]);
                    ClsSc_ProcessPlanSub.HBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HBillNo"]);
                    ClsSc_ProcessPlanSub.HBatchNo = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HBatchNo"]);
                    // The process sequence HProcNo is read as a long, separate from the process ID
                    // and number read next.
                    ClsSc_ProcessPlanSub.HProcNo = ClsPub.isLong(oData.Tables[0].Rows[i]["HProcNo"]);

                    ClsSc_ProcessPlanSub.HProcID = ClsPub.isLong(oData.Tables[0].Rows[i]["HProcID"]);
                    ClsSc_ProcessPlanSub.HProcNumber = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HProcNumber"]);
                    ClsSc_ProcessPlanSub.HWorkRemark = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HWorkRemark"]);
                    ClsSc_ProcessPlanSub.HCenterID = ClsPub.isLong(oData.Tables[0].Rows[i]["HCenterID"]);

                    // Department, group and worker each come as an ID plus a text number, the same
                    // pairing the header uses for material and unit.
                    ClsSc_ProcessPlanSub.HDeptID = ClsPub.isLong(oData.Tables[0].Rows[i]["HDeptID"]);
                    ClsSc_ProcessPlanSub.HDeptNumber = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HDeptNumber"]);
                    ClsSc_ProcessPlanSub.HGroupID = ClsPub.isLong(oData.Tables[0].Rows[i]["HGroupID"]);
                    ClsSc_ProcessPlanSub.HGroupNumber = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HGroupNumber"]);

                    ClsSc_ProcessPlanSub.HWorkerID = ClsPub.isLong(oData.Tables[0].Rows[i]["HWorkerID"]);
                    ClsSc_ProcessPlanSub.HWorkerNumber = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HWorkerNumber"]);
                    ClsSc_ProcessPlanSub.HSourceID = ClsPub.isLong(oData.Tables[0].Rows[i]["HSourceID"]);
                    // Quantities and amounts in the entry use isDoule, while the time and day
                    // figures below use isSingle.
                    ClsSc_ProcessPlanSub.HQty = ClsPub.isDoule(oData.Tables[0].Rows[i]["HQty"]);

                    ClsSc_ProcessPlanSub.HTimeUnit = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HTimeUnit"]);
                    // Planned work time is single precision and is read with its HTimeUnit text
                    // just above.
                    ClsSc_ProcessPlanSub.HPlanWorkTimes = ClsPub.isSingle(oData.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    ClsSc_ProcessPlanSub.HPlanBeginDate = ClsPub.isDate(oData.Tables[0].Rows[i]["HPlanBeginDate"]);
                    ClsSc_ProcessPlanSub.HPlanEndDate = ClsPub.isDate(oData.Tables[0].Rows[i]["HPlanEndDate"]);

                    // Each entry carries its own production-order and sales-order links, besides
                    // the header's HICMOInterID and HICMOBillNo.
                    ClsSc_ProcessPlanSub.HICMOInterID = ClsPub.isLong(oData.Tables[0].Rows[i]["HICMOInterID"]);
                    ClsSc_ProcessPlanSub.HICMOBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HICMOBillNo"]);
                    ClsSc_ProcessPlanSub.HSeOrderInterID = ClsPub.isLong(oData.Tables[0].Rows[i]["HSeOrderInterID"]);
                    ClsSc_ProcessPlanSub.HSeOrderEntryID = ClsPub.isLong(oData.Tables[0].Rows[i]["HSeOrderEntryID"]);

                    ClsSc_ProcessPlanSub.HSeOrderBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    ClsSc_ProcessPlanSub.HWorkingQty = ClsPub.isDoule(oData.Tables[0].Rows[i]["HWorkingQty"]);
                    
                    // Entry-level close state is only the closer and the bool flag; no close date
                    // is read for entries.
                    ClsSc_ProcessPlanSub.HCloseMan = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HCloseMan"]);
                    ClsSc_ProcessPlanSub.HCloseType = ClsPub.isBool(oData.Tables[0].Rows[i]["HCloseType"]);

                    ClsSc_ProcessPlanSub.HRemark = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HRemark"]);
                    // The source bill fields link the entry to the record it came from, and the
                    // relation quantity and money are read as doubles.
                    ClsSc_ProcessPlanSub.HSourceInterID = ClsPub.isLong(oData.Tables[0].Rows[i]["HSourceInterID"]);
                    ClsSc_ProcessPlanSub.HSourceEntryID = ClsPub.isLong(oData.Tables[0].Rows[i]["HSourceEntryID"]);
                    ClsSc_ProcessPlanSub.HSourceBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HSourceBillNo"]);
                    ClsSc_ProcessPlanSub.HSourceBillType = ClsPub.isStrNull(oData.Tables[0].Rows[i]["HSourceBillType"]);
                    ClsSc_ProcessPlanSub.HRelationQty = ClsPub.isDoule(oData.Tables[0].Rows[i]["HRelationQty"]);
                    ClsSc_ProcessPlanSub.HRelationMoney = ClsPub.isDoule(oData.Tables[0].Rows[i]["HRelationMoney"]);
            
                    
                    // Begin-day and fixed quantities and the two work-day counts are all single
                    // precision.
                    ClsSc_ProcessPlanSub.HBeginDayQty = ClsPub.isSingle(oData.Tables[0].Rows[i]["HBeginDayQty"]);

                    ClsSc_ProcessPlanSub.HBeginFixQty = ClsPub.isSingle(oData.Tables[0].Rows[i]["HBeginFixQty"]);
                    
                    ClsSc_ProcessPlanSub.HFixWorkDays = ClsPub.isSingle(oData.Tables[0].Rows[i]["HFixWorkDays"]);
                    
                    ClsSc_ProcessPlanSub.HTrunWorkDays = ClsPub.isSingle(oData.Tables[0].Rows[i]["HTrunWorkDays"]);
                   
                    //工时/件数               
                    ClsSc_ProcessPlanSub.HReadyTimes = ClsPub.isSingle(oData.Tables[0].Rows[i]["HReadyTimes"]);
                    
                    // The preparation, queue and move times are single precision, like HReadyTimes
                    // above.
                    ClsSc_ProcessPlanSub.HReadyTime = ClsPub.isSingle(oData.Tables[0].Rows[i]["HReadyTime"]);
                    
                    ClsSc_ProcessPlanSub.HQueueTime = ClsPub.isSingle(oData.Tables[0].Rows[i]["HQueueTime"]);
                    
                    ClsSc_ProcessPlanSub.HMoveTime = ClsPub.isSingle(oData.Tables[0].Rows[i]["HMoveTime"]);


                    // Appended only after every column of the row has been read, so a conversion
                    // error partway through a row adds nothing for that row.
                    DetailColl.Add(ClsSc_ProcessPlanSub );
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // An error during the loop leaves DetailColl with the entries already appended.
                // The message goes to sReturn and the exception is rethrown.
                sReturn = err.Message;
                throw err;
            }


        }

     
    }
}
