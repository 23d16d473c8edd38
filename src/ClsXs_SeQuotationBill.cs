/*
 * Loads one sales quotation bill from the database into this object: the header row from
 * Xs_SeQuotationBillMain goes into omodel and each matching row of Xs_SeQuotationBillSub becomes
 * an entry in DetailColl. ShowBill finds the bill by its HInterID. ShowBill_SourceInterID first
 * searches the sub table for a row whose HSourceInterID equals the given text, takes that row's
 * HInterID, and then loads the bill the same way. Both methods overwrite the same shared omodel
 * and DetailColl, so whichever call ran last decides what the object holds. Both return false only
 * when nothing is found, and rethrow any other error after copying its message into sReturn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// 销售报价单
    /// </summary>
    public class ClsXs_SeQuotationBill : ClsXt_BaseBill
    {
        #region 变量
        /// <summary>
        /// 销售报价单 BaseBillMaster
        /// </summary>
        public ClsXs_SeQuotationBillMain omodel = new ClsXs_SeQuotationBillMain();

        /// <summary>
        /// 销售报价子单集 
        /// </summary>
        public List<ClsXs_SeQuotationBillSub> DetailColl = new List<ClsXs_SeQuotationBillSub>();

        #endregion

        #region 初始化与销毁
        /// <summary>
        /// Sets the inherited identifiers for this bill kind. MvarItemKey and MvarItemKeySub hold
        /// the same names as the main and sub tables that both loading methods query, so they
        /// should be changed together with those queries.
        /// </summary>
        public ClsXs_SeQuotationBill()
        {
            // Only one detail table is used, so the second, third and fourth sub-table keys are
            // set to empty strings rather than left unset.
            MvarItemKeySub = "Xs_SeQuotationBillSub";//报价单子表标识
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Xs_SeQuotationBillMain";//报价单主表标识
            MvarReportTitle = "销售报价单";
            BillType = "1410";//销售报价单标识
        }
        /// <summary>
        /// Runs only when the garbage collector finalizes the object; it drops the detail list
        /// reference and does no database work.
        /// </summary>
        ~ClsXs_SeQuotationBill()
        {
            DetailColl = null;
        }
        #endregion

        #region 显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">HInterID</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>成功TRUE，失败FLASE</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Returns false only when the header row is missing. Any exception from the queries or
            // the column reads is rethrown, so callers must handle both outcomes. Because sReturn
            // is a ref parameter, the caller's variable already holds the error text when the
            // exception reaches it.
            try
            {
                DataSet ods = new DataSet();
                //显示主表
                ods = oCn.RunProcReturn("Select * from Xs_SeQuotationBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_SeQuotationBillMain");
                // Returns before either omodel or DetailColl is touched, so after a miss both
                // still hold the previously loaded bill. For example, a bill with key 7 is loaded
                // and then ShowBill(8) finds nothing: omodel.HInterID is still 7.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only Rows[0] is read. Each column goes through a ClsPub helper chosen by its
                // kind: isLong for IDs, isStrNull for text and codes, isDate for dates, and
                // isDoule for rates and amounts. Renaming a column in the table means editing this
                // list and the identical list in ShowBill_SourceInterID.
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HRemark"]);
                omodel.HCusID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HLinkManID = ClsPub.isLong(ods.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HCurID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCurID"]);
                omodel.HCurNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCurNumber"]);
                omodel.HExRate = ClsPub.isDoule(ods.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HMangerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMangerID"]);
                omodel.HMangerNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMangerNumber"]);
                omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HInnerBillNo2 = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo2"]);
                omodel.HContractName = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HContractName"]);
                omodel.HQuotationDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HQuotationDate"]);
                omodel.HCondition = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCondition"]);
                omodel.HQuotationStatus = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HQuotationStatus"]);
                omodel.HSellSID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSellSID"]);
                omodel.HCarriage = ClsPub.isDoule(ods.Tables[0].Rows[0]["HCarriage"]);
                omodel.HCommision = ClsPub.isDoule(ods.Tables[0].Rows[0]["HCommision"]);
                omodel.HSellBonus = ClsPub.isDoule(ods.Tables[0].Rows[0]["HSellBonus"]);
                omodel.HOtherMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HOtherMoney"]);
                omodel.HExportRemark1 = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExportRemark1"]);
                omodel.HExportRemark2 = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExportRemark2"]);
                omodel.HPackMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPackMoney"]);
                omodel.HCarryBillMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HCarryBillMoney"]);
                omodel.HTrailerMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HTrailerMoney"]);
                omodel.HFileMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HFileMoney"]);
                omodel.HORC = ClsPub.isDoule(ods.Tables[0].Rows[0]["HORC"]);
                omodel.HSurrogateMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HSurrogateMoney"]);
                omodel.HApplyMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HApplyMoney"]);
                omodel.HBuildMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HBuildMoney"]);
                omodel.HProduceAreaCard = ClsPub.isDoule(ods.Tables[0].Rows[0]["HProduceAreaCard"]);
                omodel.HExportOtherMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HExportOtherMoney"]);
                omodel.HSumMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HArkModel = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HArkModel"]);
                omodel.HArkQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HArkQty"]);
                // The audit columns skip the helpers and use ToString().Trim(). A DBNull value
                // therefore becomes an empty string, and a date column becomes text in the current
                // culture's format rather than a date value.
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //显示子表
                ods = oCn.RunProcReturn("Select * from Xs_SeQuotationBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_SeQuotationBillSub");
                // Clearing first keeps details from an earlier call from piling up. For example, a
                // bill with 3 lines followed by one with 2 leaves exactly 2 entries.
                DetailColl.Clear();
                // Adds one ClsXs_SeQuotationBillSub per returned row. The query has no ORDER BY,
                // so the entries follow whatever order the database returns, not necessarily
                // HEntryID order.
                for (int a = 0; a < ods.Tables[0].Rows.Count; a++)
                {
                    ClsXs_SeQuotationBillSub oSub = new ClsXs_SeQuotationBillSub();
                    // HInterID and HEntryID are converted from the cell's ToString() text rather
                    // than from the raw cell value.
                    oSub.HInterID = ClsPub.isLong(ods.Tables[0].Rows[a]["HInterID"].ToString());
                    oSub.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[a]["HEntryID"].ToString());
                    oSub.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[a]["HMaterID"]);
                    oSub.HMaterNumber = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HMaterNumber"]);
                    oSub.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[a]["HUnitID"]);
                    oSub.HUnitNumber = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HUnitNumber"]);
                    oSub.HDisposeRate = ClsPub.isDoule(ods.Tables[0].Rows[a]["HDisposeRate"]);
                    oSub.HQty = ClsPub.isDoule(ods.Tables[0].Rows[a]["HQty"]);
                    oSub.HPrice = ClsPub.isDoule(ods.Tables[0].Rows[a]["HPrice"]);
                    oSub.HRelPrice = ClsPub.isDoule(ods.Tables[0].Rows[a]["HRelPrice"]);
                    oSub.HRate = ClsPub.isDoule(ods.Tables[0].Rows[a]["HRate"]);
                    oSub.HAllMoney = ClsPub.isDoule(ods.Tables[0].Rows[a]["HAllMoney"]);
                    oSub.HMoney = ClsPub.isDoule(ods.Tables[0].Rows[a]["HMoney"]);
                    oSub.HDate = ClsPub.isDate(ods.Tables[0].Rows[a]["HDate"]);
                    oSub.HRemark = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HRemark"]);
                    oSub.HType = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HType"]);
                    // The source keys are kept as strings, not numbers. ShowBill_SourceInterID
                    // relies on this when it compares HSourceInterID against its text argument.
                    oSub.HSourceInterID = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HSourceInterID"].ToString());
                    oSub.HSourceEntryID = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HSourceEntryID"].ToString());
                    oSub.HSourceBillType = ods.Tables[0].Rows[a]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = ods.Tables[0].Rows[a]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[a]["HRelationQty"].ToString());
                    oSub.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[a]["HRelationMoney"].ToString());
                    DetailColl.Add(oSub);
                }
                // Success is reported even when the sub query returns no rows; DetailColl is then
                // simply empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ErrMsg)
            {
                // The message is stored before rethrowing, so the caller sees both the exception
                // and the text in sReturn.
                sReturn = ErrMsg.Message;
                throw ErrMsg;
            }
        }
        #endregion

        #region 显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <returns>成功TRUE，失败FLASE</returns>
        public bool ShowBill_SourceInterID(string HBillNo, ref string sReturn)
        {
            // Finds the bill through a detail line instead of by key. The argument HBillNo is
            // compared with the HSourceInterID column of the sub table, with a null argument sent
            // as empty text and single quotes doubled inside the SQL literal. The whole bill
            // owning the matched line is then loaded into omodel and DetailColl.
            try
            {
                DataSet ods = new DataSet();
                // Stays 0 unless a sub row is found; if none is found, the method returns before
                // this value is used.
                long HInterID = 0;
                //查找子表
                ods = oCn.RunProcReturn("Select top 1 * from Xs_SeQuotationBillSub Where HSourceInterID='" + (HBillNo ?? "").Replace("'", "''") + "' order by HInterID desc", "Xs_SeQuotationBillSub");
                // With no matching detail line the method returns false without assigning sReturn,
                // so the caller's text keeps whatever it held before. Callers cannot tell this
                // case from a missing header by sReturn alone.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Because of TOP 1 and ORDER BY HInterID DESC, the highest HInterID among
                    // matching lines wins. For example, if lines in bills 15 and 22 both name the
                    // same source, bill 22 is loaded.
                    HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                }
                //显示主表
                ods = oCn.RunProcReturn("Select * from Xs_SeQuotationBillMain Where HInterID=" + HInterID.ToString(), "Xs_SeQuotationBillMain");
                // Reached when a detail line exists but its header row does not. As in ShowBill,
                // omodel and DetailColl are left unchanged.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Same column-by-column mapping as ShowBill, so both copies must be kept in step.
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HRemark"]);
                omodel.HCusID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HLinkManID = ClsPub.isLong(ods.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HCurID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCurID"]);
                omodel.HCurNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCurNumber"]);
                omodel.HExRate = ClsPub.isDoule(ods.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HMangerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMangerID"]);
                omodel.HMangerNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMangerNumber"]);
                omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HInnerBillNo2 = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo2"]);
                omodel.HContractName = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HContractName"]);
                omodel.HQuotationDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HQuotationDate"]);
                omodel.HCondition = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCondition"]);
                omodel.HQuotationStatus = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HQuotationStatus"]);
                omodel.HSellSID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSellSID"]);
                omodel.HCarriage = ClsPub.isDoule(ods.Tables[0].Rows[0]["HCarriage"]);
                omodel.HCommision = ClsPub.isDoule(ods.Tables[0].Rows[0]["HCommision"]);
                omodel.HSellBonus = ClsPub.isDoule(ods.Tables[0].Rows[0]["HSellBonus"]);
                omodel.HOtherMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HOtherMoney"]);
                omodel.HExportRemark1 = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExportRemark1"]);
                omodel.HExportRemark2 = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExportRemark2"]);
                omodel.HPackMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPackMoney"]);
                omodel.HCarryBillMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HCarryBillMoney"]);
                omodel.HTrailerMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HTrailerMoney"]);
                omodel.HFileMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HFileMoney"]);
                omodel.HORC = ClsPub.isDoule(ods.Tables[0].Rows[0]["HORC"]);
                omodel.HSurrogateMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HSurrogateMoney"]);
                omodel.HApplyMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HApplyMoney"]);
                omodel.HBuildMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HBuildMoney"]);
                omodel.HProduceAreaCard = ClsPub.isDoule(ods.Tables[0].Rows[0]["HProduceAreaCard"]);
                omodel.HExportOtherMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HExportOtherMoney"]);
                omodel.HSumMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HArkModel = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HArkModel"]);
                omodel.HArkQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HArkQty"]);
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //显示子表
                ods = oCn.RunProcReturn("Select * from Xs_SeQuotationBillSub Where HInterID=" + HInterID.ToString(), "Xs_SeQuotationBillSub");
                // Reloads all lines of the found bill, not just the one that matched. A bill whose
                // lines come from several sources returns all of them here.
                DetailColl.Clear();
                for (int a = 0; a < ods.Tables[0].Rows.Count; a++)
                {
                    ClsXs_SeQuotationBillSub oSub = new ClsXs_SeQuotationBillSub();
                    oSub.HInterID = ClsPub.isLong(ods.Tables[0].Rows[a]["HInterID"].ToString());
                    oSub.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[a]["HEntryID"].ToString());
                    oSub.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[a]["HMaterID"]);
                    oSub.HMaterNumber = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HMaterNumber"]);
                    oSub.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[a]["HUnitID"]);
                    oSub.HUnitNumber = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HUnitNumber"]);
                    oSub.HDisposeRate = ClsPub.isDoule(ods.Tables[0].Rows[a]["HDisposeRate"]);
                    oSub.HQty = ClsPub.isDoule(ods.Tables[0].Rows[a]["HQty"]);
                    oSub.HPrice = ClsPub.isDoule(ods.Tables[0].Rows[a]["HPrice"]);
                    oSub.HRelPrice = ClsPub.isDoule(ods.Tables[0].Rows[a]["HRelPrice"]);
                    oSub.HRate = ClsPub.isDoule(ods.Tables[0].Rows[a]["HRate"]);
                    oSub.HAllMoney = ClsPub.isDoule(ods.Tables[0].Rows[a]["HAllMoney"]);
                    oSub.HMoney = ClsPub.isDoule(ods.Tables[0].Rows[a]["HMoney"]);
                    oSub.HDate = ClsPub.isDate(ods.Tables[0].Rows[a]["HDate"]);
                    oSub.HRemark = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HRemark"]);
                    oSub.HType = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HType"]);
                    oSub.HSourceInterID = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HSourceInterID"].ToString());
                    oSub.HSourceEntryID = ClsPub.isStrNull(ods.Tables[0].Rows[a]["HSourceEntryID"].ToString());
                    oSub.HSourceBillType = ods.Tables[0].Rows[a]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = ods.Tables[0].Rows[a]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[a]["HRelationQty"].ToString());
                    oSub.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[a]["HRelationMoney"].ToString());
                    DetailColl.Add(oSub);
                }
                // As in ShowBill, success does not depend on how many detail rows were loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ErrMsg)
            {
                // Same handling as ShowBill: the message goes into sReturn and the exception still
                // propagates to the caller.
                sReturn = ErrMsg.Message;
                throw ErrMsg;
            }
        }
        #endregion
    }
}
