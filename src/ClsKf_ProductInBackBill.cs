/*
 * Loads a stock bill and saves one as a bill without a source, both through the inherited oCn
 * connection and the shared omodel, DetailColl and DetailSubColl members. ShowBill fills omodel
 * and DetailColl from the Kf_ICStockBillMain and Kf_ICStockBillSub rows that share one HInterID.
 * ShowBill_Scheme fills DetailSubColl from Kf_ICStockBillSub_WMS rows with the same HInterID and
 * this class's BillType. AddBill_PDA_NoSource needs a caller to fill omodel first. It checks the
 * year and period of HDate, then in one transaction deletes and re-inserts the header, marks the
 * bill checked, and runs a fixed chain of stored procedures. It ends with a barcode quantity check
 * that decides between commit and rollback.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Model;
using DBUtility;
using System.Collections.Generic;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// The constructor fixes the table keys, report title and bill type codes for this bill kind.
    /// BillType and HBillSubType feed the scheme query filter and the header insert below.
    /// </summary>
    public  class  ClsKf_ProductInBackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// One header model is reused for the object's whole life, so each ShowBill call overwrites
        /// its fields. AddBill_PDA_NoSource reads from it whatever a caller or an earlier ShowBill
        /// left there.
        /// </summary>
        public ClsKf_ICStockBillMain omodel = new ClsKf_ICStockBillMain();
        /// <summary>
        /// Holds one entry per Kf_ICStockBillSub row of the bill last shown by ShowBill.
        /// </summary>
        public List<ClsKf_ICStockBillSub> DetailColl = new List<ClsKf_ICStockBillSub>();
        /// <summary>
        /// Filled only by ShowBill_Scheme, with one entry per matching Kf_ICStockBillSub_WMS row.
        /// </summary>
        public List<ClsKf_ICStockBillScheme> DetailSubColl = new List<ClsKf_ICStockBillScheme>();
        public ClsKf_ProductInBackBill ()
        {
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "产品退库单";
            // The same code goes into both fields, so a saved bill gets "1245" as both HBillType
            // and HBillSubType. ShowBill_Scheme also only returns WMS rows tagged with this
            // BillType.
            BillType = "1245";
            HBillSubType = "1245";
        }

        /// <summary>
        /// The finalizer only drops the DetailColl reference; omodel and DetailSubColl are left as
        /// they are.
        /// </summary>
        ~ClsKf_ProductInBackBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so the text can sit inside a quoted SQL literal. For example
        /// a'b becomes a''b, and null becomes an empty string, which avoids a
        /// NullReferenceException from Replace.
        /// </summary>
        private static string SqlStr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        public override bool ShowBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                DataSet XSet;
                // The key is a long, so it is concatenated as plain digits. If no header row
                // matches, the method returns false before touching DetailColl, so the detail list
                // keeps the rows of any earlier call.
                XSet = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                if (XSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first header row is read. Typed fields go through the ClsPub
                // converters, while the audit dates and names are kept as trimmed text via
                // ToString. For those, a DBNull column yields an empty string.
                omodel.HYear = ClsPub.isLong(XSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(XSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(XSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(XSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(XSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = XSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(XSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = XSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = XSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = XSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = XSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = XSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = XSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = XSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = XSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = XSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = XSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = XSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(XSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = XSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = XSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(XSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(XSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(XSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(XSet.Tables[0].Rows[0]["HRedBlueFlag"]);

                // The details are fetched only after the header was found. There is no ORDER BY,
                // so DetailColl follows the row order the server returns.
                XSet = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                DetailColl.Clear();
                for (int i = 0; i < XSet.Tables[0].Rows.Count; i++)
                {
                    ClsKf_ICStockBillSub omodelSub = new ClsKf_ICStockBillSub();
                    omodelSub.HInterID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = XSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = XSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty =ClsPub. isDoule(XSet.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(XSet.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan =ClsPub. isStrNull(XSet.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(XSet.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(XSet.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = XSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HMaterID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HPropertyID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HPropertyID"]);
                    omodelSub.HSecUnitID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelSub.HSecUnitRate = ClsPub.isSingle(XSet.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelSub.HUnitID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQtyMust = ClsPub.isDoule(XSet.Tables[0].Rows[i]["HQtyMust"]);
                    omodelSub.HQty = ClsPub.isDoule(XSet.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(XSet.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(XSet.Tables[0].Rows[i]["HMoney"]);
                    omodelSub.HWHID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HWHID"]);
                    omodelSub.HSCWHID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HSCWHID"]);
                    omodelSub.HSPID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HSPID"]);
                    omodelSub.HSCSPID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HSCSPID"]);
                    omodelSub.HSPGroupID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HSPGroupID"]);
                    omodelSub.HBatchNo = ClsPub.isStrNull(XSet.Tables[0].Rows[i]["HBatchNo"]);
                    omodelSub.HEngineNum = ClsPub.isStrNull(XSet.Tables[0].Rows[i]["HEngineNum"]);
                    omodelSub.HUnderPanNum = ClsPub.isStrNull(XSet.Tables[0].Rows[i]["HUnderPanNum"]);
                    omodelSub.HLeaveFactCard = ClsPub.isStrNull(XSet.Tables[0].Rows[i]["HLeaveFactCard"]);
                    omodelSub.HPOOrderInterID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodelSub.HPOOrderEntryID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodelSub.HPOOrderBillNo = ClsPub.isStrNull(XSet.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodelSub.HSeOrderInterID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelSub.HSeOrderEntryID = ClsPub.isLong(XSet.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelSub.HSeOrderBillNo = ClsPub.isStrNull(XSet.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    // Each row becomes a new model object, so the list entries share no state with
                    // each other.
                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // The exception message is copied into sReturn and the exception is then rethrown,
                // so a caller that catches it can read both.
                sReturn = Err.Message;
                throw Err;
            }
        }

        /// <summary>
        /// 显示单据-方案
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回值</param>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet SubSet;
                // Rows are matched on both HInterID and this class's BillType, so WMS rows of
                // other bill types with the same inner ID are skipped. The read uses nolock.
                SubSet = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_ICStockBillSub_WMS");
                // The list is cleared before the loop, so a bill with no WMS rows leaves
                // DetailSubColl empty rather than holding earlier rows.
                DetailSubColl.Clear();
                for (int i = 0; i < SubSet.Tables[0].Rows.Count; i++)
                {
                    ClsKf_ICStockBillScheme SubModel = new ClsKf_ICStockBillScheme();
                    // Unlike ShowBill, each column is first turned into text with ToString and
                    // then converted by the ClsPub helper.
                    SubModel.HInterID = ClsPub.isLong( SubSet.Tables[0].Rows[i]["HInterID"].ToString());
                    SubModel.HEntryID = ClsPub.isLong(SubSet.Tables[0].Rows[i]["HEntryID"].ToString());
                    SubModel.HItemID = ClsPub.isLong(SubSet.Tables[0].Rows[i]["HItemID"].ToString());
                    SubModel.HBillType = SubSet.Tables[0].Rows[i]["HBillType"].ToString();
                    SubModel.HMaterID = ClsPub.isLong(SubSet.Tables[0].Rows[i]["HMaterID"].ToString());
                    SubModel.HProcID = ClsPub.isLong(SubSet.Tables[0].Rows[i]["HProcID"].ToString());

                    SubModel.HWhID =  ClsPub.isLong(SubSet.Tables[0].Rows[i]["HWhID"].ToString());
                    SubModel.HGroupID = ClsPub.isLong(SubSet.Tables[0].Rows[i]["HGroupID"].ToString());
                    SubModel.HQty = ClsPub.isDoule(SubSet.Tables[0].Rows[i]["HQty"].ToString());
                    SubModel.HBarCode = SubSet.Tables[0].Rows[i]["HBarCode"].ToString();
                    SubModel.HAddr = SubSet.Tables[0].Rows[i]["HAddr"].ToString();
                    SubModel.HMaker = SubSet.Tables[0].Rows[i]["HMaker"].ToString();
                    SubModel.HMakeDate =ClsPub. isDate(SubSet.Tables[0].Rows[i]["HMakeDate"].ToString());
                    SubModel.HSourceInterID = ClsPub.isLong(SubSet.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    SubModel.HSourceEntryID = ClsPub.isLong(SubSet.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    SubModel.HSourceBillType = SubSet.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    SubModel.HSourceBillNo = SubSet.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    SubModel.HSourceItemID = ClsPub.isLong(SubSet.Tables[0].Rows[i]["HSourceItemID"].ToString());
                    DetailSubColl.Add(SubModel);
                }


                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                throw Err;
            }
        }

        /// <summary>
        /// PDA模式
        /// </summary>
        public bool  AddBill_PDA_NoSource(ref  string sReturn )
        {
            try
            {
                string Str = "";
                int Year = 0;
                int Period=0;

                // Year and period are derived from omodel.HDate before any write. If the date
                // falls outside an allowed period, the helper's message is returned and no
                // transaction has been started yet.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(((ClsKf_ICStockBillMain)omodel).HDate,
                    ref Year, ref Period,ref  Str))
                {
                    sReturn = Str;
                    return false;
                }

                ((ClsKf_ICStockBillMain)omodel).HYear = Year;
                ((ClsKf_ICStockBillMain)omodel).HPeriod = Period;
                // Every write from here to the commit runs in one transaction. A false result from
                // the barcode check rolls it back, and so does an exception in any step.
                oCn.BeginTran();
                // Removing any header with the same HInterID first lets a repeated save under that
                // key replace the header instead of adding a second one.
                oCn.RunProc("Delete From Kf_ICStockBillMain where HInterID=" + omodel.HInterID.ToString());
                // The detail stored procedure runs before the header insert and gets only the
                // inner ID and the quoted bill number.
                oCn.RunProc("EXEC h_p_Kf_ProductInBackBillSub_Insert_NoSource " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                // HDate is written as yyyy-MM-dd with the invariant culture, so the text does not
                // depend on the machine's locale. HMakeDate comes from the server clock, since
                // convert style 120 cut to 10 characters gives yyyy-mm-dd. HRedBlueFlag is written
                // unquoted from BoolToString. Text fields pass through SqlStr.
                oCn.RunProc("Insert Into Kf_ICStockBillMain " +
                    "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID," +
                    "HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) " +
                    " values('" + BillType + "','" + HBillSubType  + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlStr(omodel.HMainSourceBillType) + "', " +
                    omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) +
                    "',convert(varchar(10),getdate(),120), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," +
                    omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " +
                    omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," +ClsPub .BoolToString(omodel.HRedBlueFlag)+") ");

                // The new bill is marked checked at once with HBillStatus=2, using the maker as
                // checker and the server date as check date. A bill saved this way is never left
                // unchecked.
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlStr(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " 
                    + omodel.HInterID.ToString());

                // The procedures run in this fixed order inside the same transaction: insert,
                // update related data, check, update stock, update order stock. Each gets the
                // inner ID; the insert and check steps also get HBillerID.
                oCn.RunProc("exec h_p_IFK3_ToERP_ProductInBackBill_Insert " + omodel.HInterID.ToString() +
                       ",'" + SqlStr(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_ProductInBackBill_UpdateBillRelateData " + omodel.HInterID.ToString());

                oCn.RunProc("exec h_p_IFK3_ToERP_ProductInBackBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());

                oCn.RunProc("exec h_p_IFK3_ToERP_ProductInBackBill_UpdateStock " + omodel.HInterID.ToString());

                oCn.RunProc("exec h_p_IFK3_ToERP_ProductInBackBill_UpdateOrderStock " + omodel.HInterID.ToString());

                DataSet kSet;
                // The control procedure's first row decides the outcome. A value of 1 in column 0
                // lets the save go on; any other value rolls back everything above, and the column
                // 1 text becomes sReturn.
                kSet = oCn.RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(), "h_p_KF_ICInventoryBarCodeQtyCtrl");
                if (ClsPub.isLong(kSet.Tables[0].Rows[0][0]) == 1)
                {
                }
                else
                {
                    sReturn = ClsPub.isStrNull(kSet.Tables[0].Rows[0][1]);
                    oCn.RollBack();
                    return false;
                }

                // The success text is set before Commit. If Commit throws, the catch block
                // replaces it with the exception message.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                // The catch block rolls back any open transaction work and then rethrows, so
                // callers see both the message in sReturn and the exception.
                oCn.RollBack();
                throw Err;
            }
        }
    }
}
