/*
 * Loads and checks one bill whose header lives in QC_LastPieceCheckBillMain and whose detail rows
 * live in QC_LastPieceCheckBillSub. The constructor sets the table names, report title and bill
 * codes that the queries here are built from, so it runs before any other member is used. ShowBill
 * reads the header row into omodel and the detail rows, in HEntryID order, into DetailColl,
 * replacing what an earlier call left there. CheckBill writes the current user and the server date
 * onto the header row as checker.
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
    public class ClsQC_LastPieceCheckBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill. Each successful load overwrites its fields
        /// rather than creating a new object, so after a not-found result it still holds the
        /// previous bill.
        /// </summary>
        public ClsQC_LastPieceCheckBillMain omodel = new ClsQC_LastPieceCheckBillMain();
        /// <summary>
        /// Detail rows of the bill last loaded by ShowBill. ShowBill clears and refills the list,
        /// so edits made here do not survive a reload.
        /// </summary>
        public List<ClsQC_LastPieceCheckBillSub> DetailColl = new List<ClsQC_LastPieceCheckBillSub>();
        public ClsQC_LastPieceCheckBill()
        {
            // MvarItemKeySub and MvarItemKey are concatenated directly into the SELECT statements
            // of ShowBill and the UPDATE in CheckBill, so they must be exact table names.
            MvarItemKeySub = "QC_LastPieceCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "QC_LastPieceCheckBillMain";
            MvarReportTitle = "产品入库检验单";
            // BillType and HBillSubType get the same code here. Nothing else in this class reads
            // them.
            BillType = "7501";
            HBillSubType = "7501";
        }
        ~ClsQC_LastPieceCheckBill()
        {
            // The finalizer only drops the reference to the detail list.
            DetailColl = null;
        }


        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The bill key is a 64-bit number written with ToString, so it becomes a bare
                // numeric literal. For key 1024 the statement is Select * from
                // QC_LastPieceCheckBillMain Where HInterID=1024.
                DataSet MyDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                // A missing bill is reported through the false result and sReturn, not through an
                // exception. This return comes before DetailColl.Clear, so the previous bill's
                // details stay in the list.
                if (MyDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first row is read, because HInterID is expected to match one header.
                // Numeric and date columns go through ClsPub converters. Several text columns use
                // ToString().Trim(), which strips surrounding spaces.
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
                omodel.HInStockQty = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HInStockQty"]);
                omodel.HCheckQty = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HCheckQty"]);
                omodel.HRightQty = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HRightQty"]);
                omodel.HBadQty = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HBadQty"]);
                omodel.HMaterID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HMaterID"]);
                omodel.HFirstCheckEmp = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HFirstCheckEmp"]);
                omodel.HCheckerResult = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HCheckerResult"]);
                omodel.HCheckDept = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HCheckDept"]);
                omodel.HCheckDeptResult = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HCheckDeptResult"]);
                omodel.HCheckDept2 = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HCheckDept2"]);
                omodel.HCheckDeptResult2 = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HCheckDeptResult2"]);
                omodel.HBarCode = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HBarCode"]);
                omodel.HStoveBatchNo = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HStoveBatchNo"]);
                omodel.HCusID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HCusID"]);
                omodel.HSortBillNo = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HSortBillNo"]);
                omodel.HContrctBatchNo = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HContrctBatchNo"]);

                omodel.HProdAreaID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HProdAreaID"]);
                omodel.HProdTypeID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HProdTypeID"]);
                omodel.HRoutingInterID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HRoutingInterID"]);
                omodel.HDrawingDireID = ClsPub.isStrNull(MyDS.Tables[0].Rows[0]["HDrawingDireID"]);
                omodel.HPackTypeID = ClsPub.isLong(MyDS.Tables[0].Rows[0]["HPackTypeID"]);
                // The second query fetches this bill's detail rows ordered by HEntryID, so
                // DetailColl follows entry order.
                DataSet MyDS2 = oCn.RunProcReturn("Select * from " + MvarItemKeySub + " Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", MvarItemKeySub);

                // Clearing first keeps rows from an earlier call from piling up. A bill with no
                // detail rows leaves the list empty and still returns true.
                DetailColl.Clear();
                for (int i = 0; i < MyDS2.Tables[0].Rows.Count; i++)
                {
                    ClsQC_LastPieceCheckBillSub myItem = new ClsQC_LastPieceCheckBillSub();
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
                    myItem.HQCCheckClassID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HQCCheckClassID"]);
                    myItem.HQCCheckItemID = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HQCCheckItemID"]);
                    myItem.HQCStd = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HQCStd"]);
                    myItem.HQCRelValue = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HQCRelValue"]);
                    myItem.HResult = ClsPub.isStrNull(MyDS2.Tables[0].Rows[i]["HResult"]);
                    myItem.HProcCheckEmp = ClsPub.isLong(MyDS2.Tables[0].Rows[i]["HProcCheckEmp"]);
                    myItem.HProcCheckTime = ClsPub.isDate(MyDS2.Tables[0].Rows[i]["HProcCheckTime"]);
                    DetailColl.Add(myItem);

                }
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception e)
            {

                // On failure the message is copied to sReturn and the exception is rethrown, so
                // the caller gets both. omodel and DetailColl may be only partly filled at that
                // point.
                sReturn = e.Message;
                throw e;
            }

        }

        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // Each single quote in the user name is doubled so the name stays inside one SQL
                // string literal; for example a'b becomes a''b. A null user name is written as an
                // empty string.
                string strUserName = (ClsPub.CurUserName ?? "").Replace("'", "''");
                string strDate = ClsPub.GetServerDate(-1);
                // Only HChecker and HCheckDate change. No affected-row count is checked, so a key
                // with no matching row still returns true.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + strUserName + "',HCheckDate='" + strDate + "' Where HInterID=" + lngBillKey.ToString() + " ");
                // Here an empty sReturn means success, whereas ShowBill sets a message on success.
                sReturn = "";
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
