/*
 * Loads one saved bill, a header row plus its ordered detail rows, from the database into
 * in-memory models. The constructor sets the base bill's table keys, report title and bill type
 * code. ShowBill queries the header table by internal ID and copies each column into omodel. It
 * then queries the detail table by the same ID, ordered by entry ID, and rebuilds DetailColl from
 * those rows. omodel and DetailColl are public state that always reflect the last bill shown, and
 * status or error text reaches the caller through the sReturn reference string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using Model;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// 工序派工单
    /// </summary>
    public class ClsSc_ProcessSendWork : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model filled by ShowBill. The same instance is reused, so each call overwrites
        /// its fields in place instead of creating a new object.
        /// </summary>
        public ClsSc_ProcessSendWorkMain omodel = new ClsSc_ProcessSendWorkMain();
        /// <summary>
        /// Detail lines of the last shown bill, in HEntryID order. The list is cleared and refilled
        /// only after the header lookup succeeds.
        /// </summary>
        public List<ClsSc_ProcessSendWorkSub> DetailColl = new List<ClsSc_ProcessSendWorkSub>();
        public ClsSc_ProcessSendWork()
        {
            // Only one detail table key is named. The second to fourth detail slots on the base
            // bill are set to empty strings.
            MvarItemKeySub = "Sc_ProcessSendWorkSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // The header table key matches the table that ShowBill queries, and the detail key
            // above matches its second query.
            MvarItemKey = "Sc_ProcessSendWorkMain";
            MvarReportTitle = "工序派工单";
            // Bill type code stored on the base bill alongside the keys and report title.
            BillType = "3712";
        }

        /// <summary>
        /// The finalizer only releases the reference to the detail list.
        /// </summary>
        ~ClsSc_ProcessSendWork()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Fills omodel and DetailColl for the bill whose HInterID equals lngBillKey. It returns
        /// false with a not-found message when no header row exists. Otherwise it returns true with
        /// a success message, even when the bill has zero detail lines. Any exception sets sReturn
        /// to its message and is then rethrown, so the caller gets both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //显示单头
                DataSet odatatmp = oCn.RunProcReturn("Select * from Sc_ProcessSendWorkMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessSendWorkMain");
                // Only row 0 is read below. A missing header returns here before DetailColl is
                // touched, so a failed lookup leaves the previous bill's detail lines in the list.
                if (odatatmp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Each column passes through a conversion helper that matches the model field's
                // type: long for IDs, string for numbers and names, int for status, date for
                // dates, double for quantities and bool for the close flag.
                omodel.HYear = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HInterID"]);
                // HDate, HPlanBeginDate and HPlanEndDate go through the date conversion, so the
                // model holds typed dates for these three fields.
                omodel.HDate = ClsPub.isDate(odatatmp.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HBillNo"]);
                omodel.HBillStatus = ClsPub.isInt(odatatmp.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HICMOInterID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HProcPlanBillNo = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HProcPlanBillNo"]);
                omodel.HPlanBeginDate = ClsPub.isDate(odatatmp.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(odatatmp.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HBatchNo = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HBatchNo"]);
                omodel.HSeOrderInterID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HSeOrderInterID"]);
                omodel.HSeOrderEntryID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HSeOrderEntryID"]);
                omodel.HSeOrderBillNo = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HSeOrderBillNo"]);
                omodel.HProcID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HProcID"]);
                omodel.HProcNumber = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HProcNumber"]);
                omodel.HDeptID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HGroupID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HGroupID"]);
                omodel.HGroupNumber = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HGroupNumber"]);
                omodel.HMaterID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HUnitID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HRoutingInterID = ClsPub.isLong(odatatmp.Tables[0].Rows[0]["HRoutingInterID"]);
                omodel.HPlanQty = ClsPub.isDoule(odatatmp.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HExplanation = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HExplanation"]);
                omodel.HRemark = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HRemark"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HInnerBillNo"]);
                // The back, check, make, update, close and delete dates are read with the string
                // conversion, so the model keeps them as text, unlike the plan dates above.
                omodel.HBacker = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HBackDate"]);
                omodel.HChecker = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HMaker = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDater = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HUpDater"]);
                omodel.HUpDateDate = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HCloseMan = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HCloseMan"]);
                omodel.HCloseDate = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HCloseDate"]);
                // HCloseType is converted to a bool, while the matching HCloseMan and HCloseDate
                // stay strings.
                omodel.HCloseType = ClsPub.isBool(odatatmp.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteMan = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HDeleteMan"]);
                omodel.HDeleteDate = ClsPub.isStrNull(odatatmp.Tables[0].Rows[0]["HDeleteDate"]);
               
                //显示单身
                DataSet odatatmpSub = oCn.RunProcReturn("Select * from Sc_ProcessSendWorkSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcessSendWorkSub");
                // Clearing before the loop stops lines from a previously shown bill from piling up
                // with the new ones when the same object shows several bills in turn.
                DetailColl.Clear();
                for (int i = 0; i < odatatmpSub.Tables[0].Rows.Count; i++)
                {
                    // A new model is created for each row, so every list entry is a separate
                    // object and no two entries share fields.
                    ClsSc_ProcessSendWorkSub omodelsub = new ClsSc_ProcessSendWorkSub();
                    omodelsub.HInterID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HInterID"]);
                    omodelsub.HEntryID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HEntryID"]);
                    omodelsub.HProcID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HProcID"]);
                    omodelsub.HProcNumber = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HProcNumber"]);
                    omodelsub.HGroupID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HGroupID"]);
                    omodelsub.HGroupNumber = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HGroupNumber"]);
                    // HSourceID and HSourceNumber are read separately from the later
                    // HSourceInterID, HSourceEntryID, HSourceBillNo and HSourceBillType fields,
                    // and all of them are copied as they are stored.
                    omodelsub.HSourceID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HSourceID"]);
                    omodelsub.HSourceNumber = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HSourceNumber"]);
                    omodelsub.HWorkerID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HWorkerID"]);
                    omodelsub.HWorkerNumber = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HWorkerNumber"]);
                    omodelsub.HQty = ClsPub.isDoule(odatatmpSub.Tables[0].Rows[i]["HQty"]);
                    omodelsub.HPlanBeginDate = ClsPub.isDate(odatatmpSub.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodelsub.HPlanEndDate = ClsPub.isDate(odatatmpSub.Tables[0].Rows[i]["HPlanEndDate"]);
                    // HPlanTimes is converted to single precision, unlike HQty, HRelationQty and
                    // HRelationMoney, which use the double conversion.
                    omodelsub.HPlanTimes = ClsPub.isSingle(odatatmpSub.Tables[0].Rows[i]["HPlanTimes"]);
                    omodelsub.HSeOrderInterID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelsub.HSeOrderEntryID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelsub.HSeOrderBillNo = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodelsub.HICMOBillNo = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodelsub.HICMOInterID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HICMOInterID"]);
                    // The process plan interior ID and entry ID are copied per line, alongside its
                    // bill number, so each detail keeps its own link even though the header also
                    // stores HProcPlanBillNo.
                    omodelsub.HProcPlanInterID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HProcPlanInterID"]);
                    omodelsub.HProcPlanEntryID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    omodelsub.HProcPlanBillNo = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    omodelsub.HCloseMan = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HCloseMan"]);
                    omodelsub.HCloseType = ClsPub.isBool(odatatmpSub.Tables[0].Rows[i]["HCloseType"]);
                    omodelsub.HRemark = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HRemark"]);
                    omodelsub.HSourceInterID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelsub.HSourceEntryID = ClsPub.isLong(odatatmpSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelsub.HSourceBillNo = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodelsub.HSourceBillType = ClsPub.isStrNull(odatatmpSub.Tables[0].Rows[i]["HSourceBillType"]);
                    omodelsub.HRelationQty = ClsPub.isDoule(odatatmpSub.Tables[0].Rows[i]["HRelationQty"]);
                    omodelsub.HRelationMoney = ClsPub.isDoule(odatatmpSub.Tables[0].Rows[i]["HRelationMoney"]);
                    // Lines are appended in query order, so the final count equals the number of
                    // detail rows returned for the key, which can be zero.
                    DetailColl.Add(omodelsub);
                }
                // Success is reported only after both the header and all detail lines have been
                // copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is set before the rethrow, so a caller that catches the exception can
                // still read the message through its reference argument.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
