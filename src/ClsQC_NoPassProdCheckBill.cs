/*
 * Loads, deletes and checks one bill whose header lives in QC_NoPassProdCheckBillMain and whose
 * detail rows live in QC_NoPassProdCheckBillSub. The constructor sets the table names and bill
 * codes the other members build on. ShowBill fills omodel and DetailColl. DeleteBill calls
 * h_p_QC_NoPassProdCheckBillToProcExch with -1 and removes the bill's rows, all inside one
 * transaction. CheckBill and AbandonCheck set or clear the checker fields on the header row and
 * then each call a matching stored procedure. UnCheck changes nothing: it runs a query procedure
 * and returns false when that query yields any row.
 */
using DBUtility;
using Model;
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace DAL
{
    public class ClsQC_NoPassProdCheckBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill. A successful load overwrites its fields, and
        /// a not-found result leaves the previous values in place.
        /// </summary>
        public ClsQC_NoPassProdCheckBillMain omodel = new ClsQC_NoPassProdCheckBillMain();
        /// <summary>
        /// Detail rows of the bill last loaded by ShowBill, cleared and refilled on each successful
        /// load.
        /// </summary>
        public List<ClsQC_NoPassProdCheckBillSub> DetailColl = new List<ClsQC_NoPassProdCheckBillSub>();
        public ClsQC_NoPassProdCheckBill()
        {
            // These names are concatenated directly into the SQL in ShowBill, CheckBill and
            // AbandonCheck, so they must be exact table names.
            MvarItemKeySub = "QC_NoPassProdCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "QC_NoPassProdCheckBillMain";
            MvarReportTitle = "不合格评审单";
            // BillType and HBillSubType get the same code here.
            BillType = "7509";
            HBillSubType = "7509";
        }
        ~ClsQC_NoPassProdCheckBill()
        {
            // The finalizer only drops the reference to the detail list.
            DetailColl = null;
        }

        public override bool DeleteBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // Every step from DeleteRelation through DeleteBillMain runs inside the
                // transaction opened here, so a failure in any step rolls back the steps before
                // it.
                oCn.BeginTran();
                // Runs while the header and detail rows still exist. Any text it puts in sReturn
                // is replaced by the success message once all steps finish.
                DeleteRelation(ref sReturn, lngBillKey);
                // The procedure receives the bill key and -1. It runs before any of this bill's
                // rows are deleted.
                oCn.RunProc("exec h_p_QC_NoPassProdCheckBillToProcExch " + lngBillKey.ToString() + ",-1");

                // All four sub-table deletions come before the header row is deleted.
                base.DeleteBillSub(lngBillKey);
                base.DeleteBillSub2(lngBillKey);
                base.DeleteBillSub3(lngBillKey);
                base.DeleteBillSub4(lngBillKey);
                base.DeleteBillMain(lngBillKey);
                // The success message is set before Commit. If Commit throws, the catch replaces
                // it with the error text.
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {

                sReturn = e.Message;
                // RollBack undoes every step since BeginTran. The exception is then rethrown, with
                // its message also left in sReturn.
                oCn.RollBack();
                throw e;
            }

        }

        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The lookup is by HInterID alone, with the numeric key inserted as a bare
                // literal.
                DataSet MyDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                // A missing bill returns false with a message and no exception. Because this
                // return comes before DetailColl.Clear, the previous bill's details stay in the
                // list.
                if (MyDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first row is read. Text columns read with ToString().Trim() lose
                // surrounding spaces, while isStrNull columns go through the ClsPub converter.
                omodel.HInterID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = MyDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(MyDS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = MyDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(MyDS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = MyDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MyDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MyDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MyDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = MyDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MyDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MyDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MyDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = MyDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MyDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = MyDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MyDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSourceID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HSourceID"]);
                omodel.HICMOInterID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HICMOBillNo"]);
                // The stock, check, right, bad, plan and PNL quantities all go through isLong.
                omodel.HInStockQty = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HInStockQty"]);
                omodel.HCheckQty = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HCheckQty"]);
                omodel.HRightQty = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HRightQty"]);
                omodel.HBadQty = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HBadQty"]);
                omodel.HPlanQty = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HBadPNL = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HBadPNL"]);
                omodel.HPlanPNL = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HPlanPNL"]);
                omodel.HFirstCheckEmp = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HFirstCheckEmp"]);
                omodel.HCheckerResult = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HCheckerResult"]);
                omodel.HNote = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HNote"]);
                omodel.HMaterID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HMaterID"]);
                omodel.HWorkCenterID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HWorkCenterID"]);
                omodel.HProcID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HProcID"]);
                omodel.HProcExchInterID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HProcExchInterID"]);
                omodel.HProcExchEntryID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HProcExchEntryID"]);
                omodel.HProcExchBillNo = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HProcExchBillNo"]);
                omodel.HGroupName = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HGroupName"]);
                omodel.HOrderProcNo = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HOrderProcNo"]);
                // HProcExchQty goes through isDoule, unlike the header quantities above, which use
                // isLong.
                omodel.HProcExchQty = ClsPub.isDoule(MyDS.Tables[0].Rows[0]["HProcExchQty"]);
                // This query has no ORDER BY, so DetailColl follows the order the database
                // returns. The last-piece bill, by contrast, sorts its details by HEntryID.
                DataSet MyDS2 = oCn.RunProcReturn("Select * from " + MvarItemKeySub + " Where HInterID=" + lngBillKey.ToString(), MvarItemKeySub);

                // Clearing before filling keeps rows from an earlier call out of the list. A bill
                // with no detail rows still returns true with an empty list.
                DetailColl.Clear();
                for (int i = 0; i < MyDS2.Tables[0].Rows.Count; i++)
                {
                    ClsQC_NoPassProdCheckBillSub myItem = new ClsQC_NoPassProdCheckBillSub();
                    myItem.HInterID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HInterID"]);
                    myItem.HBillNo_bak = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HBillNo_bak"]);
                    myItem.HEntryID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HEntryID"]);
                    myItem.HCloseMan = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HCloseMan"]);
                    myItem.HEntryCloseDate = ClsPub.isDate(MyDS2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    myItem.HCloseType = ClsPub.isBool(MyDS2.Tables[0].Rows[i]["HCloseType"]);
                    myItem.HRemark = MyDS2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    myItem.HSourceInterID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HSourceInterID"]);
                    myItem.HSourceEntryID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HSourceEntryID"]);
                    myItem.HSourceBillType = MyDS2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    myItem.HSourceBillNo = MyDS2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    myItem.HRelationQty = ClsPub.isDoule(MyDS2.Tables[0].Rows[i]["HRelationQty"]);
                    myItem.HRelationMoney = ClsPub.isDoule(MyDS2.Tables[0].Rows[i]["HRelationMoney"]);
                    myItem.HMaterID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HMaterID"]);
                    myItem.HUnitID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HUnitID"]);
                    myItem.HMustQty = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HMustQty"]);
                    myItem.HBadQty = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HBadQty"]);
                    myItem.HBadReasonID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HBadReasonID"]);
                    myItem.HDisposeNote = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HDisposeNote"]);
                    myItem.HEmpName = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HEmpName"]);
                    myItem.HProcID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HProcID"]);
                    myItem.HBadPCSQty = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HBadPCSQty"]);
                    myItem.HWasterReasonName = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HWasterReasonName"]);
                    myItem.HPunishmentBillNo = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HPunishmentBillNo"]);
                    myItem.HMRBChecker = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HMRBChecker"]);
                    myItem.HSQProcName = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HSQProcName"]);
                    myItem.HZRProcName = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HZRProcName"]);
                    myItem.HPSProcName = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HPSProcName"]);
                    myItem.HQCResultID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HQCResultID"]);
                    DetailColl.Add(myItem);

                }
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception e)
            {

                // The message goes to sReturn and the exception is rethrown. omodel and DetailColl
                // may be only partly filled.
                sReturn = e.Message;
                throw e;
            }

        }

        /// <summary>
        /// The checker fields are written first and the check procedure is called afterwards, so
        /// the procedure runs against the row that already carries the checker name and date.
        /// </summary>
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // Each single quote is doubled so the name stays inside one SQL string literal;
                // for example a'b becomes a''b. A null name becomes an empty string.
                string strUserName = (ClsPub.CurUserName ?? "").Replace("'", "''");
                string strDate = ClsPub.GetServerDate(-1);
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + strUserName + "',HCheckDate='" + strDate + "' Where HInterID=" + lngBillKey.ToString() + " ");
                // Receives only the bill key.
                oCn.RunProc("exec h_p_QC_NoPassProdCheckBill_Check " + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;


            }
        }
        /// <summary>
        /// Reverses what CheckBill wrote, in the same order: it updates the header row first and
        /// then calls the abandon-check procedure.
        /// </summary>
        public bool AbandonCheck(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                string strUserName = ClsPub.CurUserName;
                string strDate = ClsPub.GetServerDate(-1);
                // HChecker becomes an empty string and HCheckDate becomes SQL NULL. These are the
                // two fields CheckBill sets.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='',HCheckDate=null Where HInterID=" + lngBillKey.ToString() + " ");
                oCn.RunProc("exec h_p_QC_NoPassProdCheckBill_AbandonCheck " + lngBillKey.ToString());

                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;


            }
        }
        /// <summary>
        /// Has no try/catch, so an exception from the query reaches the caller without sReturn
        /// being set. On success it returns true and leaves sReturn unchanged.
        /// </summary>
        public bool UnCheck(Int64 HInterID, ref string sReturn)
        {
            DataSet MyDS = new DataSet();
            // The procedure receives only the bill key. Its result is the only input to the
            // decision below.
            MyDS = this.oCn.RunProcReturn("exec h_p_QC_NoPassProdCheckBill_UnCheck " + HInterID.ToString(), "h_p_QC_NoPassProdCheckBill_UnCheck");
            // A null DataSet is treated as a failed query and gives false with an error message.
            if (MyDS == null)
            {
                sReturn = "判断下道工序是否已经进站时出错！";
                return false;
            }
            else
            {
                // Any row in the first result table blocks the reversal. Only an empty table gives
                // true.
                if (MyDS.Tables[0].Rows.Count > 0)
                {
                    sReturn = "下道工序已经进站扫描，不允许反审核！";
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }
}
