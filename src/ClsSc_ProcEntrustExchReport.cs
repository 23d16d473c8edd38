/*
 * Loads one outsourced process transfer-card report bill, a header row plus its detail rows, from
 * Sc_ProcExchReportMain and Sc_ProcExchReportSub into omodel and DetailColl. The constructor fills
 * the base-class keys, title, bill type and sub type. ShowBill reads the header by HInterID, stops
 * with false if none exists, then rebuilds the detail list in HEntryID order. Callers use omodel
 * and DetailColl only after ShowBill returns true.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// The class is named ProcEntrustExch, but the item keys and SQL both target the
    /// Sc_ProcExchReport tables.
    /// </summary>
    public class ClsSc_ProcEntrustExchReport : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model reused across ShowBill calls. Its fields are overwritten in place rather
        /// than the object being replaced.
        /// </summary>
        public ClsSc_ProcEntrustExchReportMain omodel = new ClsSc_ProcEntrustExchReportMain();
        /// <summary>
        /// One ClsSc_ProcEntrustExchReportSub per detail row of the last bill shown, in ascending
        /// HEntryID order.
        /// </summary>
        public List<ClsSc_ProcEntrustExchReportSub> DetailColl = new List<ClsSc_ProcEntrustExchReportSub>();
        /// <summary>
        /// Stores the detail and header keys, title and type codes in base-class fields. Only one
        /// detail table exists, so the keys for sub tables 2 to 4 stay empty.
        /// </summary>
        public ClsSc_ProcEntrustExchReport()
        {
            //子单据类型
            MvarItemKeySub = "Sc_ProcExchReportSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcExchReportMain";//当前联查类型
            MvarReportTitle = "委外工序流转卡汇报单";//报表标题
            BillType = "3794";
            // Unlike the material-loading bill, the sub type is also set here, to the same code as
            // BillType.
            HBillSubType = "3794";
        }
        /// <summary>
        /// The finalizer only nulls the list and releases no connection.
        /// </summary>
        ~ClsSc_ProcEntrustExchReport()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Returns false only when the header row is missing. An existing header with no details
        /// returns true with an empty DetailColl, and other failures are rethrown after sReturn is
        /// set.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)   //显示单据数据
        {
            try
            {

                // If oCn is not a ClsSqlHelper, the cast throws and the catch below handles it
                // like any other failure.
                ClsSqlHelper oC = (ClsSqlHelper)oCn;
                // lngBillKey is matched against HInterID. Only the first row of Tables[0] is used,
                // even if the query returned more.
                DataSet oDsA = oC.RunProcReturn("Select * from Sc_ProcExchReportMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcExchReportMain");
                if (oDsA.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // The header is copied column by column. Text columns read through
                // ToString().Trim() turn DBNull into "", while numeric, date and bool columns go
                // through the ClsPub converters.
                omodel.HInterID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = oDsA.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(oDsA.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDsA.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDsA.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDsA.Tables[0].Rows[0]["HBillSubType"]);
                // Audit fields stay as trimmed strings rather than dates, so an empty column
                // arrives as "".
                omodel.HMaker = oDsA.Tables[0].Rows[0]["HMaker"].ToString().Trim();  //制单人
                omodel.HMakeDate = oDsA.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();  //制单日期
                omodel.HUpDateDate = oDsA.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();	//修改日
                omodel.HUpDater = oDsA.Tables[0].Rows[0]["HUpDater"].ToString().Trim();	//修改人
                omodel.HBackDate = oDsA.Tables[0].Rows[0]["HBackDate"].ToString().Trim();  //退审日期
                omodel.HBacker = oDsA.Tables[0].Rows[0]["HBacker"].ToString().Trim();	//退审人
                omodel.HCheckDate = oDsA.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();	//审核日期
                omodel.HChecker = oDsA.Tables[0].Rows[0]["HChecker"].ToString().Trim();  //审核人
                omodel.HCloseDate = oDsA.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();  //关闭日期
                omodel.HCloseMan = oDsA.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();	//关闭人
                omodel.HDeleteDate = oDsA.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDsA.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Source production order, supplier, department, group, material and unit are each
                // stored as both an ID and a number string taken from the same row.
                omodel.HICMOInterID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = oDsA.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HSupID"]);
                omodel.HDeptID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = oDsA.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                omodel.HGroupID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HGroupID"]);
                omodel.HGroupNumber = oDsA.Tables[0].Rows[0]["HGroupNumber"].ToString().Trim();
                omodel.HMaterID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = oDsA.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitID = ClsPub.isLong(oDsA.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = oDsA.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                // Quantities use isDoule, but HSumTimes uses isSingle. Changing a column's type
                // means changing its converter to match.
                omodel.HPlanQty = ClsPub.isDoule(oDsA.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HInStockQty = ClsPub.isDoule(oDsA.Tables[0].Rows[0]["HInStockQty"]);
                omodel.HSumTimes = ClsPub.isSingle(oDsA.Tables[0].Rows[0]["HSumTimes"]);
                omodel.HExplanation = oDsA.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = oDsA.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                
                // Details are ordered by HEntryID in SQL, so list position follows entry order.
                // For example, stored entries 2, 1 load as 1, 2.
                DataSet oDsC = oC.RunProcReturn("Select * from Sc_ProcExchReportSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcExchReportSub");
                // The clear happens only after the header was found, so a "not found" call keeps
                // the previous details. An exception during the loop leaves a partial list, and
                // the exception is rethrown.
                this.DetailColl.Clear();
                // Zero detail rows skip the loop and leave DetailColl empty.
                for (int i = 0; i < oDsC.Tables[0].Rows.Count; i++)
                {
                    ClsSc_ProcEntrustExchReportSub oSub = new ClsSc_ProcEntrustExchReportSub();
                    // These first fields are the link fields common to both bills: source bill
                    // type, interior ID, entry ID and bill number, plus relation qty and money and
                    // the close data.
                    oSub.HInterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HInterID"]);
                    oSub.HBillNo_bak = oDsC.Tables[0].Rows[i]["HBillNo_bak"].ToString().Trim();
                    oSub.HEntryID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HSourceInterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = oDsC.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = oDsC.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(oDsC.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(oDsC.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HCloseMan = ClsPub.isStrNull(oDsC.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = ClsPub.isBool(oDsC.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(oDsC.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HRemark = oDsC.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // Process, material, worker and source machine are read as ID plus number
                    // where a number column exists.
                    oSub.HProcID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HProcID"]);
                    oSub.HProcNumber = oDsC.Tables[0].Rows[i]["HProcNumber"].ToString().Trim();
                    oSub.HMaterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HMaterID"]);
                    oSub.HMaterNumber = oDsC.Tables[0].Rows[i]["HMaterNumber"].ToString().Trim();
                    oSub.HEmpID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HEmpID"]);
                    oSub.HEmpNumber = oDsC.Tables[0].Rows[i]["HEmpNumber"].ToString().Trim();
                    oSub.HSourceID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HSourceID"]);

                    // Actual begin and end dates are converted with isDate, unlike the header's
                    // audit dates, which stay as text.
                    oSub.HRelBeginDate = ClsPub.isDate(oDsC.Tables[0].Rows[i]["HRelBeginDate"]);
                    oSub.HRelEndDate = ClsPub.isDate(oDsC.Tables[0].Rows[i]["HRelEndDate"]);

                    // Counts and amounts are split between isSingle and isDoule column by column.
                    // The converter used here has to match the property type on the sub model.
                    oSub.HTimes = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HTimes"]);
                    oSub.HQty = ClsPub.isDoule(oDsC.Tables[0].Rows[i]["HQty"]);
                    oSub.HCheckQty = ClsPub.isDoule(oDsC.Tables[0].Rows[i]["HCheckQty"]);
                    oSub.HBadCount = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HBadCount"]);
                    oSub.HWasterQty = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HWasterQty"]);
                    oSub.HWasterQty2 = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HWasterQty2"]);
                    oSub.HWeight = ClsPub.isDoule(oDsC.Tables[0].Rows[i]["HWeight"]);
                    oSub.HPrice = ClsPub.isDoule(oDsC.Tables[0].Rows[i]["HPrice"]);
                    oSub.HMoney = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HMoney"]);

                    // The column name HBadPrirce is read as spelled, so renaming it in the
                    // database would break this line.
                    oSub.HBadPrirce = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HBadPrirce"]);
                    oSub.HBadMoney = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HBadMoney"]);
                    oSub.HWasterPrice = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HWasterPrice"]);
                    oSub.HWasterMoney = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HWasterMoney"]);
                    oSub.HQualityRate = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HQualityRate"]);
                    oSub.HSecUnitQty1 = ClsPub.isDoule(oDsC.Tables[0].Rows[i]["HSecUnitQty1"]);
                    oSub.HSecUnitRate1 = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HSecUnitRate1"]);
                    oSub.HSecUnitQty2 = ClsPub.isDoule(oDsC.Tables[0].Rows[i]["HSecUnitQty2"]);
                    oSub.HSecUnitRate2 = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HSecUnitRate2"]);
                    oSub.HUsingQty = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HUsingQty"]);
                    oSub.HSelfBadCount = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HSelfBadCount"]);
                    oSub.HPreBadCount = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HPreBadCount"]);
                    oSub.HPayMentQty = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HPayMentQty"]);
                    oSub.HOtherDeduct = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HOtherDeduct"]);
                    oSub.HRelPay = ClsPub.isSingle(oDsC.Tables[0].Rows[i]["HRelPay"]);
                    // Free-text fields HOtherItem1 to HOtherItem5 and HPackType become "" when
                    // NULL.
                    oSub.HOtherItem1 = oDsC.Tables[0].Rows[i]["HOtherItem1"].ToString().Trim();
                    oSub.HOtherItem2 = oDsC.Tables[0].Rows[i]["HOtherItem2"].ToString().Trim();
                    oSub.HOtherItem3 = oDsC.Tables[0].Rows[i]["HOtherItem3"].ToString().Trim();
                    oSub.HOtherItem4 = oDsC.Tables[0].Rows[i]["HOtherItem4"].ToString().Trim();
                    oSub.HOtherItem5 = oDsC.Tables[0].Rows[i]["HOtherItem5"].ToString().Trim();
                    oSub.HPackType = oDsC.Tables[0].Rows[i]["HPackType"].ToString().Trim();
                    oSub.HCheckEmpID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HCheckEmpID"]);
                    // Links to the process plan, production order, outsourcing order, sales order
                    // and process transfer card, each stored as interior ID, entry ID and bill
                    // number.
                    oSub.HProcPlanInterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HProcPlanInterID"]);
                    oSub.HProcPlanEntryID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    oSub.HProcPlanBillNo = oDsC.Tables[0].Rows[i]["HProcPlanBillNo"].ToString().Trim();
                    oSub.HICMOInterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HICMOInterID"]);
                    oSub.HICMOBillNo = oDsC.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    oSub.HWWOrderInterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HWWOrderInterID"]);
                    oSub.HWWOrderEntryID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    oSub.HWWOrderBillNo = oDsC.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();
                    oSub.HSeOrderInterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oSub.HSeOrderEntryID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oSub.HSeOrderBillNo = oDsC.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();
                    oSub.HProcExchInterID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HProcExchInterID"]);
                    oSub.HProcExchEntryID = ClsPub.isLong(oDsC.Tables[0].Rows[i]["HProcExchEntryID"]);
                    oSub.HProcExchBillNo = oDsC.Tables[0].Rows[i]["HProcExchBillNo"].ToString().Trim();
                    // A new object per row, so list entries share no state.
                    this.DetailColl.Add(oSub);
                }
                sReturn = "显示单据成功！";
            }
            catch (Exception er)
            {
                // The message goes into sReturn and the same exception is rethrown. Callers
                // therefore get an exception, not a false return, for database or conversion
                // errors.
                sReturn = er.Message;
                throw er;
            }

            // This is reached only when the header was found and every detail row was loaded.
            return true;
        }
    }
}
