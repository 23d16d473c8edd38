/*
 * Two bill classes load and save mould bills that share the header table Sc_MouldStockBillMain and
 * the detail table Sc_MouldStockBillSub: one for stock counts and one for moves. Each keeps the
 * loaded header in omodel and its entry rows in DetailColl, and the rest of the program reads
 * those fields after calling ShowBill. The constructors set the inherited table keys, report title
 * and BillType, and the base class's oCn connection runs every query. The move bill adds three
 * more operations: a per-material use-life total, a header save in one transaction, and a barcode
 * lookup through a stored procedure.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 单据管理
    /// </summary>
    public class ClsSc_MouldProdCheckStockBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded by ShowBill; every call overwrites its fields in place
        /// rather than replacing the object.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();
        /// <summary>
        /// Entry rows of the last loaded bill in HEntryID order; ShowBill clears and refills it, so
        /// it never mixes rows from two bills.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_MouldProdCheckStockBill()
            : base()
        {
            // The item keys name the header and detail tables; the three extra sub keys stay empty
            // because this bill has a single detail table.
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具盘点单";
            // Bill type code for the stock-count bill; ShowBill does not check it, because both
            // queries filter only by HInterID.
            BillType = "3822";

        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsSc_MouldProdCheckStockBill()
        {
            // Runs only when the garbage collector finalizes the object, and only drops the list
            // reference.
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Reused for both queries, so after the detail query the header rows are no longer
            // reachable here.
            DataSet odataSet;
            int I;
            try
            {
                odataSet = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");

                // A missing header gives a false return with a message rather than an exception;
                // the detail table is not queried in that case.
                if (odataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Fields are copied from the first header row one by one; a column missing from
                // the table throws and goes to the catch below.
                omodel.HYear = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(odataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(odataSet.Tables[0].Rows[0]["HDate"]);
                // Text columns are taken with ToString().Trim(), so surrounding spaces are
                // stripped and a DBNull value becomes an empty string.
                omodel.HBillNo = odataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(odataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = odataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = odataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = odataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(odataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = odataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSCWHID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HSupID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HSupID"]);
                omodel.HEmpID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HWHID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HWHID"]);
                omodel.HSecManagerID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = odataSet.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = odataSet.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                omodel.HRedBlueFlag = ClsPub.isBool(odataSet.Tables[0].Rows[0]["HRedBlueFlag"]);

                // Ordering by HEntryID makes DetailColl's index order match entry order, e.g.
                // entries 1, 2, 3 become items 0, 1, 2.
                odataSet = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");

                // Cleared only after the detail query succeeds; if that query throws, omodel
                // already holds the new header while DetailColl still holds the previous bill's
                // entries.
                DetailColl.Clear();
                for (I = 0; I <= odataSet.Tables[0].Rows.Count - 1; I++)
                {
                    ClsSc_MouldStockBillSub NewMaster = new ClsSc_MouldStockBillSub();

                    NewMaster.HInterID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HInterID"]);
                    NewMaster.HEntryID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HEntryID"]);
                    NewMaster.HSourceInterID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSourceInterID"]);
                    NewMaster.HSourceEntryID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSourceEntryID"]);
                    NewMaster.HSourceBillType = odataSet.Tables[0].Rows[I]["HSourceBillType"].ToString().Trim();
                    NewMaster.HSourceBillNo = odataSet.Tables[0].Rows[I]["HSourceBillNo"].ToString().Trim();
                    NewMaster.HRelationQty = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HRelationQty"]);
                    NewMaster.HRelationMoney = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HRelationMoney"]);
                    NewMaster.HCloseMan = ClsPub.isStrNull(odataSet.Tables[0].Rows[I]["HCloseMan"]);
                    NewMaster.HCloseType = ClsPub.isBool(odataSet.Tables[0].Rows[I]["HCloseType"]);
                    NewMaster.HEntryCloseDate = ClsPub.isDate(odataSet.Tables[0].Rows[I]["HEntryCloseDate"]);
                    NewMaster.HRemark = odataSet.Tables[0].Rows[I]["HRemark"].ToString().Trim();
                    NewMaster.HMaterID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HMaterID"]);
                    NewMaster.HPropertyID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HPropertyID"]);
                    NewMaster.HSecUnitID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSecUnitID"]);
                    // Unlike the move bill, this bill reads the unit rate, price, money and the
                    // three life values as single precision.
                    NewMaster.HSecUnitRate = ClsPub.isSingle(odataSet.Tables[0].Rows[I]["HSecUnitRate"]);
                    NewMaster.HUnitID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HUnitID"]);
                    NewMaster.HBatchNo = odataSet.Tables[0].Rows[I]["HBatchNo"].ToString().Trim();
                    NewMaster.HQtyMust = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HQtyMust"]);
                    // HQtyRel is read only by this stock-count bill; the move bill's detail class
                    // is not given it.
                    NewMaster.HQtyRel = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HQtyRel"]);
                    NewMaster.HQty = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HQty"]);
                    NewMaster.HPrice = ClsPub.isSingle(odataSet.Tables[0].Rows[I]["HPrice"]);
                    NewMaster.HMoney = ClsPub.isSingle(odataSet.Tables[0].Rows[I]["HMoney"]);
                    NewMaster.HDesignLife = ClsPub.isSingle(odataSet.Tables[0].Rows[I]["HDesignLife"]);
                    NewMaster.HLeaveLife = ClsPub.isSingle(odataSet.Tables[0].Rows[I]["HLeaveLife"]);
                    NewMaster.HUseLife = ClsPub.isSingle(odataSet.Tables[0].Rows[I]["HUseLife"]);
                    NewMaster.HWHID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HWHID"]);
                    NewMaster.HSCWHID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSCWHID"]);
                    NewMaster.HSPID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSPID"]);
                    NewMaster.HSCSPID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSCSPID"]);
                    NewMaster.HSPGroupID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSPGroupID"]);

                    DetailColl.Add(NewMaster);
                }




                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception error)
            {
                // The message goes into sReturn and the exception is rethrown, so the caller gets
                // both the text and the exception.
                sReturn = error.Message;
                throw error;
            }
        }

    }

    /// <summary>
    /// Move bill over the same header and detail tables as the stock-count bill, but with its own
    /// header and detail model types and bill type code.
    /// </summary>
    public class ClsSc_MouldProdMoveBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last move bill loaded by ShowBill; AddBill_PDA also reads its HInterID,
        /// HBillNo, HDeptID, HKeeperID, HManagerID and HBillerID to build the saved header.
        /// </summary>
        public ClsSc_MouldProdMoveBillMain omodel = new ClsSc_MouldProdMoveBillMain();
        /// <summary>
        /// Entry rows of the last loaded move bill, replaced in HEntryID order on each ShowBill.
        /// </summary>
        public List<ClsSc_MouldProdMoveBillSub> DetailColl = new List<ClsSc_MouldProdMoveBillSub>();

        public ClsSc_MouldProdMoveBill()
            : base()
        {
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具调拨单";
            // The same code is also stored as HBillSubType, and AddBill_PDA writes BillType into
            // the FTranType column of the new header row.
            BillType = "3814";
            HBillSubType = "3814";
        }

        ~ClsSc_MouldProdMoveBill()
        {
            // Runs only at garbage-collector finalization and only drops the list reference.
            DetailColl = null;
        }


        /// <summary>
        /// 显示单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // The flow matches the stock-count ShowBill: read the header, return false if it is
            // missing, then rebuild DetailColl from the detail rows.
            DataSet odataSet;
            int I;
            try
            {
                odataSet = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");

                // Without this check, Rows[0] below would throw for a missing bill; the check
                // turns that case into a false return.
                if (odataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(odataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(odataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = odataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(odataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = odataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = odataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = odataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(odataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = odataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(odataSet.Tables[0].Rows[0]["HDeptID"]);
                // These two header text columns go through ClsPub.isStrNull here instead of
                // ToString().Trim().
                omodel.HExplanation = ClsPub.isStrNull(odataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(odataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(odataSet.Tables[0].Rows[0]["HRedBlueFlag"]);

                // Both queries filter only by HInterID, so rows for that key load whatever bill
                // type they carry.
                odataSet = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");

                // Cleared after the detail query has run, so an exception in that query leaves the
                // previous entries in place beside the new header.
                DetailColl.Clear();
                for (I = 0; I <= odataSet.Tables[0].Rows.Count - 1; I++)
                {
                    ClsSc_MouldProdMoveBillSub NewMaster = new ClsSc_MouldProdMoveBillSub();

                    NewMaster.HInterID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HInterID"]);
                    NewMaster.HEntryID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HEntryID"]);
                    NewMaster.HSourceInterID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSourceInterID"]);
                    NewMaster.HSourceEntryID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSourceEntryID"]);
                    NewMaster.HSourceBillType = odataSet.Tables[0].Rows[I]["HSourceBillType"].ToString().Trim();
                    NewMaster.HSourceBillNo = odataSet.Tables[0].Rows[I]["HSourceBillNo"].ToString().Trim();
                    NewMaster.HRelationQty = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HRelationQty"]);
                    NewMaster.HRelationMoney = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HRelationMoney"]);
                    NewMaster.HCloseMan = ClsPub.isStrNull(odataSet.Tables[0].Rows[I]["HCloseMan"]);
                    NewMaster.HCloseType = ClsPub.isBool(odataSet.Tables[0].Rows[I]["HCloseType"]);
                    NewMaster.HEntryCloseDate = ClsPub.isDate(odataSet.Tables[0].Rows[I]["HEntryCloseDate"]);
                    NewMaster.HRemark = odataSet.Tables[0].Rows[I]["HRemark"].ToString().Trim();
                    NewMaster.HMaterID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HMaterID"]);
                    NewMaster.HPropertyID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HPropertyID"]);
                    NewMaster.HSecUnitID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSecUnitID"]);
                    NewMaster.HSecUnitRate = ClsPub.isSingle(odataSet.Tables[0].Rows[I]["HSecUnitRate"]);
                    NewMaster.HUnitID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HUnitID"]);
                    NewMaster.HQtyMust = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HQtyMust"]);
                    NewMaster.HQty = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HQty"]);
                    // Price, money and the life values are read as double here, while the
                    // stock-count bill reads them as single.
                    NewMaster.HPrice = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HPrice"]);
                    NewMaster.HMoney = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HMoney"]);
                    NewMaster.HWHID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HWHID"]);
                    NewMaster.HSCWHID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSCWHID"]);
                    NewMaster.HSPID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSPID"]);
                    NewMaster.HSCSPID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSCSPID"]);
                    NewMaster.HSPGroupID = ClsPub.isLong(odataSet.Tables[0].Rows[I]["HSPGroupID"]);
                    NewMaster.HBatchNo = ClsPub.isStrNull(odataSet.Tables[0].Rows[I]["HBatchNo"]);
                    NewMaster.HDesignLife = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HDesignLife"]);
                    NewMaster.HLeaveLife = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HLeaveLife"]);
                    NewMaster.HUseLife = ClsPub.isDoule(odataSet.Tables[0].Rows[I]["HUseLife"]);
                    DetailColl.Add(NewMaster);
                }




                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception error)
            {
                // Records the message for the caller, then rethrows so the failure still
                // propagates.
                sReturn = error.Message;
                throw error;
            }
        }

        /// <summary>
        /// Returns the HUseLIfe total over every detail row whose HMaterID equals HMould, without
        /// filtering by bill or bill type, converted with ClsPub.isLong. It returns 0 when the
        /// result has no row and -1 on any exception, so -1 separates a failure from a zero total.
        /// </summary>
        public long Add1(long HMould)
        {
            try
            {
                DataSet odataSet;
                // HMould is a long, so its ToString text goes into the WHERE clause as a bare
                // number.
                odataSet = oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                if (odataSet.Tables[0].Rows.Count == 0)
                    return 0;
                return ClsPub.isLong(odataSet.Tables[0].Rows[0]["sHUseLife"]);
            }
            catch
            {
                // The exception itself is discarded, and the caller only sees the -1.
                return -1;
            }
        }

        /// <summary>
        /// Doubles every single quote and turns null into an empty string, so a value can sit
        /// inside a quoted SQL literal; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Saves the move bill header in one transaction: it deletes any header with
        /// omodel.HInterID, runs the insert procedure with the ID and bill number, then inserts the
        /// header row. All three steps commit together or roll back together.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Removes an existing header with the same HInterID before the insert, so saving
                // again under that ID replaces the row instead of adding a second one; the delete
                // touches only the header table.
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                // Runs inside the open transaction after the delete and before the header insert,
                // so a failure here rolls back the delete too.
                oCn.RunProc("EXEC h_p_Sc_MouldProdMoveBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                // SQL Server's convert with style 120 cut to varchar(10) stores only today's date
                // as yyyy-mm-dd. The ID, department and staff IDs are numbers; the bill number and
                // type are quoted literals.
                oCn.RunProc("INSERT INTO Sc_MouldStockBillMain " +
                  "(FInterID,FBillNo,FBrNo,FTranType,FCancellation " +
                  ",FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate " +
                  ",FDeptID,FCheckDate ,FFManagerID,FSManagerID,FBillerID " +
                  ",FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 " +
                  ",FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 " +
                  ",FVchInterID,FSelTranType,FManageType,FPrintCount " +
                  ") VALUES ("
                    + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0','" + BillType + "',0,0,0,1,0,convert(varchar(10),getdate(),120)," + omodel.HDeptID.ToString() + ",Null " +
                    "," + omodel.HKeeperID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HBillerID.ToString() + ",null,null" +
                    ",null,null,null,null,0,85,0,0)");

                // The success text is set before Commit; if Commit throws, the catch replaces it
                // with the error message.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                // Undoes the delete and the procedure call when any step fails, then rethrows so
                // the caller still sees the exception.
                oCn.RollBack();
                throw error;
            }
        }

        /// <summary>
        /// Looks up a barcode through a stored procedure and returns a new detail object built from
        /// the first row, or null when there is no result or an error occurs. The object is not
        /// added to DetailColl.
        /// </summary>
        public ClsSc_MouldProdMoveBillSub get_MouldProdMoveInfoByBarCode(string sBarCode)
        {
            try
            {
                // This local omodel hides the class field of the same name, so the loaded header
                // is left untouched.
                ClsSc_MouldProdMoveBillSub omodel = new ClsSc_MouldProdMoveBillSub();
                // ClsPub.sExeReturnInfo is shared static text passed by reference, so this call
                // can write into it.
                DataSet odateset = oCn.RunProcReturn("exec h_p_Sc_MouldProdMoveInfoByBarCode '" + SqlText(sBarCode) + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                // The null check comes first so that Tables is never read from a null result.
                if (odateset == null || odateset.Tables[0].Rows.Count == 0)
                    return null;
                // The procedure's HAmount column fills HMoney; price and quantity map to columns
                // of the same name.
                omodel.HMoney = ClsPub.isDoule(odateset.Tables[0].Rows[0]["HAmount"]);
                omodel.HPrice = ClsPub.isDoule(odateset.Tables[0].Rows[0]["HPrice"]);
                omodel.HQty = ClsPub.isDoule(odateset.Tables[0].Rows[0]["HQty"]);
                // The barcode is copied from the argument, not read from the result row.
                omodel.HBarCode = sBarCode;
                omodel.HBatchNo = odateset.Tables[0].Rows[0]["HBatchNo"].ToString();
                omodel.HMaterID = ClsPub.isLong(odateset.Tables[0].Rows[0]["HMaterID"]);
                return omodel;
            }
            catch (Exception ex)
            {
                // Appends to the shared text rather than replacing it, so messages from earlier
                // calls stay until someone clears it.
                ClsPub.sExeReturnInfo += "根据条码获取相应信息失败！" + ex.Message;
                return null;
            }
        }
    }
}
