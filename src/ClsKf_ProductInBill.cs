/*
 * Loads and saves product-in stock bills: a header row in Kf_ICStockBillMain and entry rows in
 * Kf_ICStockBillSub, both keyed by HInterID. ShowBill reads one bill from the database into the
 * shared omodel header and the DetailColl entry list. The two PDA add methods write a bill from
 * omodel inside one transaction on oCn. Each add replaces any header with the same HInterID, has
 * the entries written by a stored procedure, inserts the header and marks it checked. The plain
 * add then runs the ToERP procedures; the red add instead runs a quantity check that can roll
 * everything back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using System.Data;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// Bill class for product-in bills. Set omodel, above all HInterID, HBillNo, HDate and HMaker,
    /// before calling an add method. The same omodel is overwritten by ShowBill.
    /// </summary>
    public class ClsKf_ProductInBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model. ShowBill fills it, and the add methods read it and write back only HYear
        /// and HPeriod.
        /// </summary>
        public ClsKf_ProductInBillMain omodel = new ClsKf_ProductInBillMain();
        /// <summary>
        /// Entry rows filled by ShowBill. The add methods never read this list, because their
        /// entries come from the stored procedure given HInterID and HBillNo.
        /// </summary>
        public List<ClsKf_ProductInBillSub> DetailColl = new List<ClsKf_ProductInBillSub>();

        /// <summary>
        /// The header and entry table names set here are the same tables ShowBill and the add
        /// methods query directly. BillType and HBillSubType become the HBillType and HBillSubType
        /// values of every header these add methods insert.
        /// </summary>
        public ClsKf_ProductInBill()
            : base()
        {
            MvarItemKeyForWeb = "h_v_Kf_ProductInBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Kf_ProductInBillSub_ForWeb";

            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "产品入库单";
            BillType = "1202";
            HBillSubType = "1202";
        }

        /// <summary>
        /// Drops the reference to the entry list when the finalizer runs.
        /// </summary>
        ~ClsKf_ProductInBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal. For example
        /// O'Brien becomes O''Brien, and null stays null, which then concatenates as an empty
        /// string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns false with a message when no header row matches. Otherwise it returns true after
        /// replacing omodel's loaded fields and all of DetailColl. Errors set sReturn to the
        /// exception message and are rethrown rather than returned as false.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so it goes into the SQL unquoted. Only the first matching
                // header row is read below.
                DataSet oDS = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // On this path omodel and DetailColl keep whatever they held before.
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //主表数据

                #region "  "
                omodel.HYear = ClsPub.isLong(oDS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDS.Tables[0].Rows[0]["HDate"]);
                // Fields read with ToString().Trim() turn a DBNull into an empty string. The
                // ClsPub helpers handle the converted fields.
                omodel.HBillNo = oDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckFlowID"]);

                omodel.HRemark = oDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();

                omodel.HCloseDate = oDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSupID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HDeptID"]);

                omodel.HExplanation = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HInnerBillNo"]);

                omodel.HRedBlueFlag = ClsPub.isBool(oDS.Tables[0].Rows[0]["HRedBlueFlag"]);
                #endregion

                //明细
                oDS = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Cleared first so that calling ShowBill twice does not append the second bill's
                // entries after the first's.
                DetailColl.Clear();
                // Each entry row becomes a new model object, added in the order the query returns
                // rows. With zero rows DetailColl stays empty and the call still succeeds.
                for (int i = 0; i <= oDS.Tables[0].Rows.Count - 1; i++)
                {
                    ClsKf_ProductInBillSub omodelSub = new ClsKf_ProductInBillSub();


                    omodelSub.HInterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = oDS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = oDS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                    omodelSub.HRelationQty = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HRelationMoney"]);

                    omodelSub.HCloseMan = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(oDS.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(oDS.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = oDS.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodelSub.HMaterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HPropertyID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HPropertyID"]);
                    omodelSub.HSecUnitID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelSub.HSecUnitRate = ClsPub.isSingle(oDS.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelSub.HUnitID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HUnitID"]);

                    omodelSub.HQtyMust = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HQtyMust"]);
                    omodelSub.HQty = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HMoney"]);
                    omodelSub.HWHID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HWHID"]);
                    omodelSub.HSCWHID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSCWHID"]);
                    omodelSub.HSPID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSPID"]);
                    omodelSub.HSCSPID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSCSPID"]);
                    omodelSub.HSPGroupID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSPGroupID"]);

                    omodelSub.HBatchNo = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HBatchNo"]);
                    omodelSub.HEngineNum = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HEngineNum"]);
                    omodelSub.HUnderPanNum = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HUnderPanNum"]);
                    omodelSub.HLeaveFactCard = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HLeaveFactCard"]);

                    omodelSub.HPOOrderInterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodelSub.HPOOrderEntryID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodelSub.HPOOrderBillNo= ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HPOOrderBillNo"]);

                    omodelSub.HSeOrderInterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelSub.HSeOrderEntryID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelSub.HSeOrderBillNo = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HSeOrderBillNo"]);


                    DetailColl.Add(omodelSub);
                }
                // Success is reported even when the bill has no entry rows.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the caller's variable holds the message even
                // though the exception propagates.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// True only when the first matching inventory row has a first column above zero. No row,
        /// or a value of 0 or below, gives false. For example 5 gives true, while 0 or -2 gives
        /// false. If several rows match, only the first counts.
        /// </summary>
        public bool CheckStockQty(long HMaterID,long HWhID,string sBatchNo)
        {
            try
            {
                // The batch string is quote-escaped and compared as text, while the two ids are
                // numeric.
                DataSet oDS = oCn.RunProcReturn("Select 即时库存 from h_v_KF_ICInventoryList Where HMaterID=" + HMaterID.ToString()
                    + " and HWHID=" + HWhID.ToString() + " and 批次='" + SqlStr(sBatchNo) + "'", "h_v_KF_ICInventoryList");
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // Only column 0 is selected, so index 0 is that stock quantity.
                if (ClsPub.isDoule(oDS.Tables[0].Rows[0][0]) <= 0)
                {
                    return false;
                }
                return true;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns false without opening a transaction when the date's period is not allowed.
        /// Otherwise every write below runs in one transaction that commits only after all steps
        /// succeed.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                string sReturnInfo = "";
                int iYear = 0; int iPeriod = 0;
              
                // Fun_AllowYearPeriod both validates the date and supplies iYear and iPeriod
                // through its ref arguments.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPeriod, ref sReturnInfo))
                {
                    sReturn = sReturnInfo;
                    return false;
                }
                // The year and period come from omodel.HDate, which the header's HDate stores;
                // HMakeDate is written as the server's current day in yyyy-mm-dd form (style 120).
                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;

                // From here on, any exception reaches the catch, which rolls back every step of
                // this transaction.
                oCn.BeginTran();
                // Removing an existing header with this HInterID lets the same bill be saved again
                // without a duplicate header. The entry procedure is then called with HInterID and
                // the escaped bill number before the header is inserted.
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                //写分录
                oCn.RunProc("EXEC h_p_Kf_ProductInBillSub_Insert " + omodel.HInterID.ToString()
                     + ",'" + SqlStr(omodel.HBillNo) + "'");

                //写主表
                oCn.RunProc("Insert Into Kf_ICStockBillMain   "
                    + " (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,"
                    + " HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  "
                    + "values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo)
                    + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlStr(omodel.HMainSourceBillType) + "', "
                    + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString()
                    + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "',convert(varchar(10),getdate(),120), "
                    + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString()
                    + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString()
                    + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString()
                    + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                // Runs once the header exists. The update that follows marks the bill as checked
                // by its maker, setting HBillStatus to 2 and HCheckDate to today.
                oCn.RunProc("exec h_p_Sc_UpDateICMORelation_Add " + omodel.HInterID.ToString());

                //审核
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlStr(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2"
                    + " where HInterID= " + omodel.HInterID.ToString());
                //入库反写ERP相应表
                oCn.RunProc("exec h_p_IFK3_ToERP_ProdInBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());
                // Together with the insert above, these five ToERP procedures run in a fixed
                // order, all keyed by HInterID. The insert and check procedures also receive
                // omodel.HBillerID, which the header insert itself does not store.
                oCn.RunProc("exec h_p_IFK3_ToERP_ProdInBill_UpdateBillRelateData " + omodel.HInterID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_ProdInBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_ProdInBill_UpdateStock " + omodel.HInterID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_ProdInBill_UpdateOrderStock " + omodel.HInterID.ToString());

                sReturn = "新增单据成功！";
                // sReturn is set before the commit, so if the commit throws, the catch replaces it
                // with the exception message.
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back every step written since BeginTran, then rethrows so the caller sees
                // the failure as well as the message.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }


        /// <summary>
        /// Follows the same steps as AddBill_PDA but with the Red entry and relation procedures,
        /// and without the ToERP calls. Before committing it asks a stored procedure whether the
        /// bill's quantities pass. A failed check rolls back and returns false instead of throwing.
        /// </summary>
        public bool AddBill_PDA_Red(ref string sReturn)
        {
            try
            {
                string sReturnInfo = "";
                int iYear = 0; int iPeriod = 0;

                // A period failure returns before BeginTran, so nothing needs rolling back.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPeriod, ref sReturnInfo))
                {
                    sReturn = sReturnInfo;
                    return false;
                }
                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;

                oCn.BeginTran();
                // As in AddBill_PDA, the existing header is deleted first so a resave replaces it.
                // The red entry procedure then gets the same HInterID and escaped bill number.
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                //写分录
                oCn.RunProc("EXEC h_p_Kf_ProductInBillSub_Red_Insert " + omodel.HInterID.ToString()
                     + ",'" + SqlStr(omodel.HBillNo) + "'");

                //写主表
                oCn.RunProc("Insert Into Kf_ICStockBillMain   "
                    + " (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,"
                    + " HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  "
                    + "values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo)
                    + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlStr(omodel.HMainSourceBillType) + "', "
                    + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString()
                    + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "',convert(varchar(10),getdate(),120), "
                    + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString()
                    + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString()
                    + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString()
                    + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                // This red variant calls a different relation procedure from the plain add
                // method's.
                oCn.RunProc("exec h_p_Cg_UpDateProductInRelation_Red_Add " + omodel.HInterID.ToString());

                //审核
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlStr(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2"
                    + " where HInterID= " + omodel.HInterID.ToString());

                // The check runs inside the open transaction, so it sees the entries and header
                // written above.
                DataSet oDS = oCn.RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(), "h_p_KF_ICInventoryBarCodeQtyCtrl");
                // A first column equal to 1 means the bill passes, and control falls through to
                // the commit.
                if (ClsPub.isLong(oDS.Tables[0].Rows[0][0]) == 1)
                { }
                else
                {
                    // On any other value, the second column of the same row is passed back as the
                    // caller's message.
                    sReturn = ClsPub.isStrNull(oDS.Tables[0].Rows[0][1]);
                   // The rollback undoes the header, entries and check update, and the method
                   // returns false without throwing.
                   oCn.RollBack();
                    return false;
                }

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
    }
}
