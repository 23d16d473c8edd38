/*
 * Loads, checks and changes one station-out bill: a header row in the table named by MvarItemKey
 * and its entry rows in the table named by MvarItemKeySub, both matched on HInterID. ShowBill
 * copies the header into omodel and rebuilds DetailColl from the entries. CheckBill and
 * AbandonCheck call ShowBill first, so omodel's process-exchange ids and HLastSubProc are filled
 * before they query Sc_ProcessExchangeBillMain and Sc_ProcessExchangeBillSub. Status changes,
 * payment updates and deletes are built as SQL text and run through oCn; CheckBill, AbandonCheck
 * and DeleteBill wrap theirs in BeginTran/Commit and call RollBack when an exception is caught.
 * Other checks hand the work to stored procedures and read the first row or cell of the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// The base class supplies oCn and the MvarItemKey fields. The constructor points those fields
    /// at the station-out tables, and the public fields below hold whatever the last load put into
    /// them.
    /// </summary>
    public class ClsSc_StationOutBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Holds the header of the bill most recently loaded by ShowBill. CheckBill and
        /// AbandonCheck read HProcExchInterID, HProcExchEntryID and HLastSubProc from here right
        /// after loading.
        /// </summary>
        public ClsSc_StationOutBillMain omodel = new ClsSc_StationOutBillMain();
        /// <summary>
        /// Both ShowBill and ShowEmpByGroup clear and refill this list, so its contents come from
        /// whichever of them ran last.
        /// </summary>
        public List<ClsSc_StationOutBillSub> DetailColl = new List<ClsSc_StationOutBillSub>();
        public List<ClsSc_StationOutBillSub_Item> DetailColl1 = new List<ClsSc_StationOutBillSub_Item>();

        public ClsSc_StationOutBill()
            : base()
        {
            // ShowBill splices this name straight into its entry SELECT, so it must be a real
            // table name. The other sub keys are left empty.
            MvarItemKeySub = "Sc_StationOutBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Every header SELECT and UPDATE in this class concatenates this value as the table
            // name.
            MvarItemKey = "Sc_StationOutBillMain";
            MvarReportTitle = "出站记录表";
            // BillType and HBillSubType are given the same code.
            BillType = "3791";
            HBillSubType = "3791";
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the object. It only drops the DetailColl
        /// reference.
        /// </summary>
        ~ClsSc_StationOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. A null passes through as null, and C# concatenation turns that into an
        /// empty literal ''.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds one DetailColl entry per Gy_Employee row with the given HGroupID. Only HEmpID is
        /// set, copied from the employee's HItemID; every other entry field keeps its default.
        /// </summary>
        public bool ShowEmpByGroup(Int64 HGroupID, ref string sReturn, bool bBack)
        {
            try
            {

                DataSet ods1 = oCn.RunProcReturn("select * from  Gy_Employee where HGroupID=" + HGroupID.ToString() + " ", "Gy_Employee");
                // With no matching employees, the method returns false before the Clear below, so
                // DetailColl keeps its earlier entries.
                if (ods1 == null || ods1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "没有对应的员工！";
                    return false;
                }
                // Clearing here, after the query succeeded, stops entries from an earlier bill or
                // group from mixing with the new ones.
                this.DetailColl.Clear();
                for (int i = 0; i < ods1.Tables[0].Rows.Count; i++)
                {
                    ClsSc_StationOutBillSub osub = new ClsSc_StationOutBillSub();

                    osub.HEmpID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HItemID"]);

                    this.DetailColl.Add(osub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // sReturn gets the message before the rethrow, so a caller that catches the
                // exception can still read it through its ref variable.
                sReturn = e.Message;
                throw e;
            }
        }
        /// <summary>
        /// Loads the header with this HInterID into omodel and then rebuilds DetailColl from the
        /// entry table. If no header row exists, it returns false before either is touched, so both
        /// keep the previous bill's values. Errors set sReturn and are rethrown, not returned as
        /// false.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {

            try
            {
                DataSet ods = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HInterID=" + lngBillKey.ToString()
                    , this.MvarItemKey);
                if (ods.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

                // Only Rows[0] is read. The ClsPub.is* helpers convert the values; columns read
                // with ToString().Trim() become an empty string for a database null, because
                // DBNull.ToString() returns empty.
                this.omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                this.omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);

                this.omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);             


                // The audit stamps (maker, updater, checker, closer, deleter and their dates) are
                // kept as trimmed strings and are not parsed into dates.
                this.omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HMainSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainSourceInterID"]);
                this.omodel.HMainSourceBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMainSourceBillNo"]);


                this.omodel.HBadPNL = ClsPub.isDoule(ods.Tables[0].Rows[0]["HBadPNL"]);
                this.omodel.HSupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSupID"]);
                this.omodel.HQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HQty"]);
                this.omodel.HPieceQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPieceQty"]);
                this.omodel.HPriceRate = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPriceRate"]);
                this.omodel.HPlanPieceQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPlanPieceQty"]);
                this.omodel.HBadCount = ClsPub.isDoule(ods.Tables[0].Rows[0]["HBadCount"]);
                this.omodel.HWasterQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HWasterQty"]);
                this.omodel.HPrice = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPrice"]);
                this.omodel.HMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HMoney"]);
                this.omodel.HICMOInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HICMOInterID"]);
                this.omodel.HICMOBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HICMOBillNo"]);
                this.omodel.HProcPlanInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HProcPlanInterID"]);
                this.omodel.HProcPlanEntryID = ClsPub.isLong(ods.Tables[0].Rows[0]["HProcPlanEntryID"]);
                this.omodel.HProcPlanBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HProcPlanBillNo"]);
                this.omodel.HProcExchInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HProcExchInterID"]);
                this.omodel.HProcExchEntryID = ClsPub.isLong(ods.Tables[0].Rows[0]["HProcExchEntryID"]);
                this.omodel.HProcExchBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HProcExchBillNo"]);
                this.omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HProcID = ClsPub.isLong(ods.Tables[0].Rows[0]["HProcID"]);
                this.omodel.HPayProcID = ClsPub.isLong(ods.Tables[0].Rows[0]["HPayProcID"]);
                this.omodel.HICMOQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HICMOQty"]);
                this.omodel.HPlanQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPlanQty"]);
                this.omodel.HDSQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HDSQty"]);
                this.omodel.HChongQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HChongQty"]);
                this.omodel.HStationOutTime = ClsPub.isDate(ods.Tables[0].Rows[0]["HStationOutTime"]);
                this.omodel.HSourceID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSourceID"]);
                this.omodel.HGroupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HGroupID"]);
                this.omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HEmpID2 = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID2"]);
                this.omodel.HEmpID3 = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID3"]);
                this.omodel.HEmpID4 = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID4"]);
                this.omodel.HEmpID5 = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID5"]);
                this.omodel.HReportType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HReportType"]);
                this.omodel.HBarCode = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBarCode"]);
                this.omodel.HAddr = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HAddr"]);
                this.omodel.HBarCodeMaker = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBarCodeMaker"]);
                this.omodel.HBarCodeMakeDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HBarCodeMakeDate"]);
                this.omodel.HSourceName = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSourceName"]);
                this.omodel.HCenterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCenterID"]);
                this.omodel.HProcNo = ClsPub.isInt(ods.Tables[0].Rows[0]["HProcNo"]);
                this.omodel.HOrderProcNO = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HOrderProcNO"]);
                this.omodel.HLastSubProc = ClsPub.isBool(ods.Tables[0].Rows[0]["HLastSubProc"]);
                this.omodel.HWorkTimes = ClsPub.isSingle(ods.Tables[0].Rows[0]["HWorkTimes"]);
                this.omodel.HMouldNum = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMouldNum"]);
                this.omodel.HQCCheckID = ClsPub.isLong(ods.Tables[0].Rows[0]["HQCCheckID"]);
                this.omodel.HSourceNameList = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSourceNameList"]);
              
                // Entries are fetched by the same HInterID without an ORDER BY, so DetailColl
                // follows whatever row order the database returns.
                DataSet ods2 = oCn.RunProcReturn("Select * from " + this.MvarItemKeySub + " Where HInterID=" + lngBillKey.ToString()
                   , this.MvarItemKeySub);
                // Cleared only after the header was found, so a missing bill leaves the old
                // entries in place.
                this.DetailColl.Clear();
                for (int i = 0; i < ods2.Tables[0].Rows.Count; i++)
                {
                    ClsSc_StationOutBillSub osub = new ClsSc_StationOutBillSub();

                    osub.HInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HInterID"]);
                    osub.HEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HEntryID"]);
                    osub.HBillNo_bak = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HBillNo_bak"]);
                    osub.HCloseMan = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HCloseMan"]);
                    osub.HEntryCloseDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    osub.HCloseType = ClsPub.isBool(ods2.Tables[0].Rows[i]["HCloseType"]);
                    osub.HRemark = ods2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    osub.HSourceInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceInterID"]);
                    osub.HSourceEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceEntryID"]);
                    osub.HSourceBillType = ods2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    osub.HSourceBillNo = ods2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    osub.HRelationQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty"]);
                    osub.HRelationMoney = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationMoney"]);
                    osub.HProcID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcID"]);
                    osub.HProcNo = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcNo"]); 
                    osub.HMaterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HMaterID"]);
                    osub.HEmpID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HEmpID"]);
                    osub.HSourceID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceID"]);
                    osub.HSourceName = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HSourceName"]);
                    osub.HRelBeginDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HRelBeginDate"]);
                    osub.HRelEndDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HRelEndDate"]);
                    osub.HTimes = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HTimes"]);
                    osub.HQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HQty"]);
                    osub.HPieceQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HPieceQty"]);
                    osub.HCheckQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HCheckQty"]);
                    osub.HBadCount = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HBadCount"]);
                    osub.HWasterQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HWasterQty"]);
                    osub.HWasterQty2 = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HWasterQty2"]);
                    osub.HWeight = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HWeight"]);
                    osub.HPrice = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HPrice"]);
                    osub.HMoney = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HMoney"]);
                    osub.HOtherDeduct = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HOtherDeduct"]);
                    osub.HRelPay = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelPay"]);
                    osub.HOtherItem1 = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HOtherItem1"]);
                    osub.HOtherItem2 = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HOtherItem2"]);
                    osub.HCheckEmpID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HCheckEmpID"]);


                    osub.HProcPlanInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcPlanInterID"]);
                    osub.HProcPlanEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    osub.HProcPlanBillNo = ods2.Tables[0].Rows[i]["HProcPlanBillNo"].ToString().Trim();
                    osub.HICMOInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HICMOInterID"]);
                    osub.HICMOBillNo = ods2.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    osub.HWWOrderInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWWOrderInterID"]);
                    osub.HWWOrderEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    osub.HWWOrderBillNo = ods2.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();
                    osub.HSeOrderInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSeOrderInterID"]);
                    osub.HSeOrderEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    osub.HSeOrderBillNo = ods2.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();
                    osub.HProcExchInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcExchInterID"]);
                    osub.HProcExchEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcExchEntryID"]);
                    osub.HProcExchBillNo = ods2.Tables[0].Rows[i]["HProcExchBillNo"].ToString().Trim();

                    this.DetailColl.Add(osub);
                }

                // Reached only when the header and entry queries both succeeded; an empty entry
                // table still counts as success.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }

        /// <summary>
        /// Stamps the current user and server date as checker on the header, inside a transaction.
        /// ShowBill runs first and writes its own message into ClsPub.sExeReturnInfo, not sReturn.
        /// Any exception is caught, RollBack is called and false is returned, so this method does
        /// not rethrow the way ShowBill does.
        /// </summary>
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            String name;
            String date;
            try
            {
                // The checker name comes from the session user, and the date comes from
                // ClsPub.GetServerDate rather than the client clock.
                name = ClsPub.CurUserName;
                date = ClsPub.GetServerDate(-1);
                // Loading is required here, not just a check that the bill exists: the
                // process-exchange query below uses ids that ShowBill copies into omodel.
                if (!this.ShowBill(lngBillKey, ref ClsPub.sExeReturnInfo))
                {
                    sReturn = "审核失败，单据未找到!";
                    return false;
                }

                // From here on, the header update and the lookup share one transaction, so an
                // error after the UPDATE undoes the checker stamp.
                oCn.BeginTran();

                    //继续更新单据状态

                    oCn.RunProc(" Update " + this.MvarItemKey
                    + " set HChecker='" + SqlQuote(name) + "',HCheckDate='" + date + "' Where HInterID=" + lngBillKey.ToString());


                //变更工序流程单的最后一次状态.

                DataSet ods2 = oCn.RunProcReturn(" select HLastProc,HFstProc from Sc_ProcessExchangeBillMain a "
                    + "  inner join Sc_ProcessExchangeBillSub b on a.HInterID=b.HInterID "
                    + "  Where a.HInterID=" + this.omodel.HProcExchInterID.ToString() + " and b.HEntryID=" + this.omodel.HProcExchEntryID.ToString() + " "
                    , "Sc_ProcessExchangeBillMain");

                // The join filters on both the exchange header HInterID and the entry HEntryID.
                // The HLastProc test only happens when a row came back and this bill's
                // HLastSubProc flag is true, and only the first returned row is inspected.
                if (ods2 != null && ods2.Tables[0].Rows.Count > 0
                    && this.omodel.HLastSubProc == true)
                {
                    if (ClsPub.isStrNull(ods2.Tables[0].Rows[0]["HLastProc"]) == "是")
                    {//变更最后一次的流程单状态
                    }
                }
                // Appends to whatever text sReturn held on entry instead of replacing it.
                sReturn = sReturn + " 审核功能！";

                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // Undoes the checker stamp if anything inside the try failed, then reports failure
                // through sReturn and false.
                oCn.RollBack();
                return false;
            }
        }


        //反审核
        public bool AbandonCheck(Int64 lngBillKey, ref string sReturn)
        {
            //检测是否被使用
            if ((isUse(lngBillKey, ref sReturn))) { return false; }

            // Mirrors CheckBill but clears HChecker to an empty string and sets HCheckDate to
            // null. A true from isUse returns false before any load or transaction starts.
            try
            {
                if (!this.ShowBill(lngBillKey, ref ClsPub.sExeReturnInfo))
                {
                    sReturn = "反审核失败，单据未找到!";
                    return false;
                }

                // The status reset and the process-exchange lookup run in one transaction, just as
                // in CheckBill.
                oCn.BeginTran();

                //继续更新单据状态


                    oCn.RunProc(" Update " + this.MvarItemKey
                    + " set HChecker='',HCheckDate=null Where HInterID=" + lngBillKey.ToString());
              

                //变更工序流程单的最后一次状态.

                DataSet ods2 = oCn.RunProcReturn(" select HLastProc,HFstProc from Sc_ProcessExchangeBillMain a "
                    + "  inner join Sc_ProcessExchangeBillSub b on a.HInterID=b.HInterID "
                    + "  Where a.HInterID=" + this.omodel.HProcExchInterID.ToString() + " and b.HEntryID=" + this.omodel.HProcExchEntryID.ToString() + " "
                    , "Sc_ProcessExchangeBillMain");

                // Uses the same conditions as CheckBill: a matching exchange row must exist and
                // the loaded header must have HLastSubProc set to true.
                if (ods2 != null && ods2.Tables[0].Rows.Count > 0
                    && this.omodel.HLastSubProc == true)
                {
                    if (ClsPub.isStrNull(ods2.Tables[0].Rows[0]["HLastProc"]) == "是")
                    {//变更最后一次的流程单状态
                    }
                }
                // As in CheckBill, the text is appended to the incoming sReturn.
                sReturn = sReturn + " 反审核功能！";

                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// IPQC2是否检测有没有非正常的MRB评审单
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckHaveNoPass(Int64 lngBillKey, ref string sReturn)
        {
            // The procedure's first cell decides the result. Exactly "no" gives false with a
            // message; any other text, including "No" (string == is case-sensitive), gives true.
            // The method reads Rows[0] without checking the row count.
            DataSet ods = oCn.RunProcReturn("exec h_p_MES_CheckHaveNoPass " + lngBillKey.ToString(), "h_p_MES_CheckHaveNoPass");
            if (ods.Tables[0].Rows[0][0].ToString() == "no")
            {
                sReturn = "未提交MRB评审单";
                return false;
            }
            return true;
        }

        //检测是否可删除
        public bool DeleteCheck(Int64 HInterID, string HType, ref string sReturn)
        {

            // HType is quoted before it is passed as the second procedure argument. The bill may
            // be deleted only when the first cell is exactly "OK"; any other value is itself
            // returned in sReturn as the reason.
            DataSet ods = oCn.RunProcReturn("exec h_p_Sc_StationDelete " + HInterID.ToString() + ",'" + SqlQuote(HType) + "'", "h_p_Sc_StationDelete");
            if (ClsPub.isStrNull(ods.Tables[0].Rows[0][0]) != "OK")
            {
                sReturn = ClsPub.isStrNull(ods.Tables[0].Rows[0][0]);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes sPayMent to one of five money columns on the header, chosen by sType: "1" to
        /// HMoney, "2" to HMoney2, up to "5" to HMoney5. Example: sType "3" with 120.5 runs set
        /// HMoney3=120.5. Any other sType runs nothing and still returns true. Rows are matched on
        /// HBillNo, not HInterID, and no transaction is used.
        /// </summary>
        public bool UpDatePayMent(string HBillNo, double sPayMent, string sType, ref string sReturn)
        {
            try
            {
                
                if (sType == "1")
                {
                    oCn.RunProc("Update " + this.MvarItemKey + " set HMoney=" + sPayMent.ToString() + " WHere HBillNo='" + SqlQuote(HBillNo) + "' ");
                }
                if (sType == "2")
                {
                    oCn.RunProc("Update " + this.MvarItemKey + " set HMoney2=" + sPayMent.ToString() + " WHere HBillNo='" + SqlQuote(HBillNo) + "' ");
                }
                if (sType == "3")
                {
                    oCn.RunProc("Update " + this.MvarItemKey + " set HMoney3=" + sPayMent.ToString() + " WHere HBillNo='" + SqlQuote(HBillNo) + "' ");
                }
                if (sType == "4")
                {
                    oCn.RunProc("Update " + this.MvarItemKey + " set HMoney4=" + sPayMent.ToString() + " WHere HBillNo='" + SqlQuote(HBillNo) + "' ");
                }
                if (sType == "5")
                {
                    oCn.RunProc("Update " + this.MvarItemKey + " set HMoney5=" + sPayMent.ToString() + " WHere HBillNo='" + SqlQuote(HBillNo) + "' ");
                }
                // sReturn is left untouched on success and is set only when an exception is
                // caught.
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }
        //重载 删除单据
        public bool DeleteBill(Int64 HInterID,Int64 HProcExchInterID,Int64 HProcExchEntryID  ,ref string sReturn)
        {
            // Inside one transaction, the method first calls the relation-quantity procedure with
            // this HInterID and -1, then deletes the header row and then the entry rows. Calling
            // the procedure before the deletes means the bill's rows still exist while it runs. On
            // error it rolls back and rethrows after setting sReturn.
            try
            {
                oCn.BeginTran();
               
              //删除出入库单
                oCn.RunProc("exec h_p_Mes_ProcessExchangeRelationQty_Out " + HInterID.ToString() + ",-1");  
            

                oCn.RunProc("delete Sc_StationOutBillMain "
                    + "  where HInterID=" + HInterID.ToString()
                    );
                //删除子表
                oCn.RunProc("delete Sc_StationOutBillSub "
                    + "  where HInterID=" + HInterID.ToString()
                    );

                // The procedure call and both deletes commit together, so a failure in either
                // delete also undoes the procedure's changes.
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                 oCn.RollBack();
                throw e;
            }
        }

        //20121113 新加，检查制令单权限
        public bool CheckCenterIDByUser(Int64 HCenterID)
        {
            // Returns true only when MES_CenterIDByUser has a row pairing the session user id with
            // this HCenterID. With no row, or a null DataSet, it returns false.
            DataSet ods = oCn.RunProcReturn("select 1 from MES_CenterIDByUser where HUserID='" + ClsPub.CurUserID + "' and HCenterID=" + HCenterID.ToString(), "h_p_Sc_StationDelete");
            if (ods == null || ods.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            else return true;
        }


        /// <summary>
        /// Sets the checker to the given name and stamps the server date, without loading the bill,
        /// without a transaction and without checking that a row matched. An update that matches no
        /// rows still returns true.
        /// </summary>
        public bool CheckBill_PZ(Int64 lngBillKey, string HChecker, ref string sReturn)
        {
            try
            {
                string dt = ClsPub.GetServerDate(-1);
                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='" + SqlQuote(HChecker) + "',HCheckDate='" + dt + "' Where HInterID=" + lngBillKey.ToString());
                // Cleared on success so the caller gets no leftover text.
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }

        //出站前检查是否有关联IPQC2标识
        public bool IPQCCheckByStationOut(long lngBillKey, ref string sIsMainLot, ref bool sIsIPQCCheck, ref string sReturn)
        {
            try
            {
                // When the procedure returns rows, the first one supplies the main-lot text and
                // the IPQC flag. With no rows, both ref values keep what the caller passed in, and
                // the method still returns true.
                DataSet ods = oCn.RunProcReturn("exec h_p_MES_IPQCCheckByStationOut " + lngBillKey.ToString(), "h_p_MES_IPQCCheckByStationOut");
                if (ods.Tables[0].Rows.Count > 0)
                {
                    sIsMainLot = ods.Tables[0].Rows[0]["HIsMainLot"].ToString();
                    sIsIPQCCheck = ClsPub.isBool(ods.Tables[0].Rows[0]["HIPQCCheck"]);
                }
                return true;
            }
            catch (Exception e)
            {
                // Errors set sReturn and are rethrown, so the method only ever returns true.
                sReturn = e.Message;
                throw e;
            }
        }


        /// <summary>
        /// Returns false without reading its arguments or touching the database.
        /// </summary>
        public bool DelBillProdIn(Int64 HInterID, string HBillNo)
        {
            //无用方法
            return false;
        }
    }
}
