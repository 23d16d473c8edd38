/*
 * Loads and saves one red-ink "other inbound" stock bill against the database connection `oCn`
 * inherited from the base bill class. `ShowBill` reads the header row for a bill key into `omodel`
 * and its detail rows into `DetailColl`. `ShowBill_Scheme` reads the WMS barcode rows for the same
 * key into `DetailSubColl`. `AddBill_PDA_NoSource` goes the other way. It takes an already filled
 * `omodel` and, inside one transaction, writes the header, has stored procedures build the detail
 * and push the bill to the ERP side, and checks barcode quantities before committing. Every
 * statement is built as SQL text, with string values passed through `SqlText`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 其他入库单（红字）单据类：（Kf_ICStockBillMain,Kf_ICStockBillSub,Kf_ICStockBillScheme）
    /// </summary>
    public class ClsKf_OtherInBackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 对象
        /// </summary>
        public Model.ClsKf_ICStockBillMain omodel = new Model.ClsKf_ICStockBillMain();

        /// <summary>
        /// 对象明细
        /// </summary>
        public List<Model.ClsKf_ICStockBillSub> DetailColl = new List<Model.ClsKf_ICStockBillSub>();
        /// <summary>
        /// 对象明细WMS
        /// </summary>
        public List<Model.ClsKf_ICStockBillScheme> DetailSubColl = new List<Model.ClsKf_ICStockBillScheme>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsKf_OtherInBackBill()
		{
            //初始下表分级键
            this.MvarItemKeySub = "Kf_ICStockBillSub";

            // The three further detail-table keys are set to empty strings, so `Kf_ICStockBillSub`
            // is the only detail table named for this bill.
            this.MvarItemKeySub2 = ""; //行关联关系表
            this.MvarItemKeySub3 = ""; //行信息扩展表
            this.MvarItemKeySub4 = ""; //行其它信息表

            //初始上表表关键字
            this.MvarItemKey = "Kf_ICStockBillMain";
            this.MvarReportTitle = "其他入库单（红字）";
            // `BillType` and `HBillSubType` carry the same code. `BillType` filters the WMS query
            // and fills `HBillType` on insert. `HBillSubType` fills the column of the same name.
            this.BillType = "1248";
            this.HBillSubType = "1248";//单据子类型
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsKf_OtherInBackBill()
        {
            // Only the `DetailColl` reference is dropped here. `omodel` and `DetailSubColl` keep
            // their references until the object itself is collected.
            this.DetailColl = null;
        }

        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, for
            // example `ab'c` becomes `ab''c`. A null becomes an empty string, so callers never
            // append the text "null".
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">关键字</param>
        /// <param name="sReturn">返回消息</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Runs two queries on the same key, header first and then detail. Any exception puts
            // its message in `sReturn` and is rethrown, so the caller gets both the text and the
            // exception.
            try
            {
                //显示主体
                string strSQL = "Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString();
                DataSet da_BillMain = ((ClsSqlHelper)oCn).RunProcReturn(strSQL, "Kf_ICStockBillMain");
                // A missing header returns false before `omodel` or `DetailColl` is touched.
                // Whatever an earlier call loaded stays in place.
                if (da_BillMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and flag columns go through the `ClsPub` conversion helpers. Most
                // text columns use `ToString().Trim()`, which turns a database null into an empty
                // string. `HBackDate`, `HCheckDate`, `HMakeDate` and the other audit dates stay as
                // strings, while `HDate` is converted to a date.
                omodel.HYear = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(da_BillMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(da_BillMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(da_BillMain.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = da_BillMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(da_BillMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = da_BillMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = da_BillMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = da_BillMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = da_BillMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = da_BillMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = da_BillMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = da_BillMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = da_BillMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = da_BillMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = da_BillMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = da_BillMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(da_BillMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = da_BillMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = da_BillMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(da_BillMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(da_BillMain.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(da_BillMain.Tables[0].Rows[0]["HInnerBillNo"]);
                // Only the first returned row is read into `omodel`.
                omodel.HRedBlueFlag = Pub_Class.ClsPub.isBool(da_BillMain.Tables[0].Rows[0]["HRedBlueFlag"]);

                //显示明细
                strSQL = "Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString();
                // The detail query has no ORDER BY, so `DetailColl` follows whatever row order the
                // database returns.
                DataSet da_BillSub = ((ClsSqlHelper)oCn).RunProcReturn(strSQL, "Kf_ICStockBillSub");
                Model.ClsKf_ICStockBillSub oModelSub;

                // The list is cleared only after the detail query has succeeded, so a failing
                // query leaves the previous detail in place. A repeated successful call replaces
                // the rows rather than appending to them.
                this.DetailColl.Clear();
                for (int i = 0; i < da_BillSub.Tables[0].Rows.Count; i++)
                {
                    // A fresh object is made for every row, so each list entry is independent of
                    // the others.
                    oModelSub = new Model.ClsKf_ICStockBillSub();
                    oModelSub.HInterID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HInterID"]);
                    oModelSub.HEntryID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HEntryID"]);
                    oModelSub.HSourceInterID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelSub.HSourceEntryID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelSub.HSourceBillType = da_BillSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModelSub.HSourceBillNo = da_BillSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModelSub.HRelationQty = Pub_Class.ClsPub.isDoule(da_BillSub.Tables[0].Rows[i]["HRelationQty"]);
                    oModelSub.HRelationMoney = Pub_Class.ClsPub.isDoule(da_BillSub.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelSub.HCloseMan = Pub_Class.ClsPub.isStrNull(da_BillSub.Tables[0].Rows[i]["HCloseMan"]);
                    oModelSub.HCloseType = Pub_Class.ClsPub.isBool(da_BillSub.Tables[0].Rows[i]["HCloseType"]);
                    oModelSub.HEntryCloseDate = Pub_Class.ClsPub.isDate(da_BillSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelSub.HRemark = da_BillSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    oModelSub.HMaterID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HMaterID"]);
                    oModelSub.HPropertyID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HPropertyID"]);
                    oModelSub.HSecUnitID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HSecUnitID"]);
                    // `HSecUnitRate` is converted with `isSingle`, while the quantity, price and
                    // money columns use `isDoule`.
                    oModelSub.HSecUnitRate = Pub_Class.ClsPub.isSingle(da_BillSub.Tables[0].Rows[i]["HSecUnitRate"]);
                    oModelSub.HUnitID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HUnitID"]);
                    oModelSub.HQtyMust = Pub_Class.ClsPub.isDoule(da_BillSub.Tables[0].Rows[i]["HQtyMust"]);
                    oModelSub.HQty = Pub_Class.ClsPub.isDoule(da_BillSub.Tables[0].Rows[i]["HQty"]);
                    oModelSub.HPrice = Pub_Class.ClsPub.isDoule(da_BillSub.Tables[0].Rows[i]["HPrice"]);
                    oModelSub.HMoney = Pub_Class.ClsPub.isDoule(da_BillSub.Tables[0].Rows[i]["HMoney"]);
                    oModelSub.HWHID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HWHID"]);
                    oModelSub.HSCWHID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HSCWHID"]);
                    oModelSub.HSPID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HSPID"]);
                    oModelSub.HSCSPID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HSCSPID"]);
                    oModelSub.HSPGroupID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HSPGroupID"]);
                    oModelSub.HBatchNo = Pub_Class.ClsPub.isStrNull(da_BillSub.Tables[0].Rows[i]["HBatchNo"]);
                    oModelSub.HPOOrderInterID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    oModelSub.HPOOrderEntryID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    oModelSub.HPOOrderBillNo = Pub_Class.ClsPub.isStrNull(da_BillSub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    oModelSub.HSeOrderInterID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oModelSub.HSeOrderEntryID = Pub_Class.ClsPub.isLong(da_BillSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oModelSub.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(da_BillSub.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    this.DetailColl.Add(oModelSub);

                }

                // The message is set only after every detail row has been added. A bill with no
                // detail rows still succeeds, with `DetailColl` empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // `sReturn` is filled before the rethrow so the caller has the message even when
                // it catches the exception.
                sReturn = ex.Message;
                throw ex;
            }
            finally
            {
            }

        }
        //WMS
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
	    {
            try
            {
                // WMS rows are matched on both `HInterID` and this class's `BillType`, so rows of
                // other bill types sharing the same interior ID are excluded. The `nolock` hint
                // reads without taking shared locks.
                string sSql_1 = "Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() +" and HBillType='"+SqlText(BillType)+"'";
                DataSet dt_Main = ((ClsSqlHelper)oCn).RunProcReturn(sSql_1, "Kf_ICStockBillSub_WMS");
                // As in `ShowBill`, clearing happens after the query, so a failed read leaves the
                // previous WMS rows untouched.
                this.DetailSubColl.Clear();
                for (int i = 0; i < dt_Main.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_ICStockBillScheme oModelSubWMS = new Model.ClsKf_ICStockBillScheme();

                     // Each column is turned into a string before conversion, so the helpers
                     // receive text rather than the raw database value.
                     oModelSubWMS.HInterID = Pub_Class.ClsPub.isLong(dt_Main.Tables[0].Rows[i]["HInterID"].ToString());
                     oModelSubWMS.HEntryID = Pub_Class.ClsPub.isLong(dt_Main.Tables[0].Rows[i]["HEntryID"].ToString());
                     oModelSubWMS.HItemID = Pub_Class.ClsPub.isLong(dt_Main.Tables[0].Rows[i]["HItemID"].ToString());
                     oModelSubWMS.HBillType = dt_Main.Tables[0].Rows[i]["HBillType"].ToString();
                     oModelSubWMS.HMaterID = Pub_Class.ClsPub.isLong(dt_Main.Tables[0].Rows[i]["HMaterID"].ToString());
                     oModelSubWMS.HProcID = Pub_Class.ClsPub.isLong(dt_Main.Tables[0].Rows[i]["HProcID"].ToString());
                     oModelSubWMS.HWhID = Pub_Class.ClsPub.isLong(dt_Main.Tables[0].Rows[i]["HWhID"].ToString());
                     oModelSubWMS.HGroupID = Pub_Class.ClsPub.isLong(dt_Main.Tables[0].Rows[i]["HGroupID"].ToString());
                     oModelSubWMS.HQty = Pub_Class.ClsPub.isDoule(dt_Main.Tables[0].Rows[i]["HQty"].ToString());
                     oModelSubWMS.HBarCode = dt_Main.Tables[0].Rows[i]["HBarCode"].ToString();
                     oModelSubWMS.HAddr = dt_Main.Tables[0].Rows[i]["HAddr"].ToString();
                     oModelSubWMS.HMaker = dt_Main.Tables[0].Rows[i]["HMaker"].ToString();
                     oModelSubWMS.HMakeDate =  Pub_Class.ClsPub.isDate(dt_Main.Tables[0].Rows[i]["HMakeDate"].ToString());
                     oModelSubWMS.HSourceInterID = Pub_Class.ClsPub.isLong(dt_Main.Tables[0].Rows[i]["HSourceInterID"].ToString());
                     oModelSubWMS.HSourceEntryID = Pub_Class.ClsPub.isLong(dt_Main.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                     oModelSubWMS.HSourceBillType = dt_Main.Tables[0].Rows[i]["HSourceBillType"].ToString();
                     oModelSubWMS.HSourceBillNo = dt_Main.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                     oModelSubWMS.HSourceItemID = Pub_Class.ClsPub.isLong(dt_Main.Tables[0].Rows[i]["HSourceItemID"].ToString());
                     // One scheme object is added per WMS row, in the order the database returns
                     // them.
                     DetailSubColl.Add(oModelSubWMS);
                }

                // Success does not depend on finding rows, so an empty `DetailSubColl` with true
                // means the bill has no WMS lines of this type.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
            finally
            {
            }

        }

        //PDA上传单据(无来源)
        public bool AddBill_PDA_NoSource(ref String sReturn)
        {
            // The caller must first fill `omodel`, including `HInterID`, `HBillNo`, `HDate`,
            // `HMaker` and `HBillerID`. These values drive every statement below.
            try
            {
                //取得单据年度和月份
                String strError = "";
                int lngYear = 0;
                int lngPeriod = 0;

                //取单据年度月份
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref lngYear, ref lngPeriod, ref strError))
                {
                    sReturn = strError;
                    return false;
                }

                //单据年度数据
                omodel.HYear = lngYear;
                // Next, a transaction is opened and any header row with the same `HInterID` is
                // deleted, so an upload retried with the same key does not collide on insert. A
                // stored procedure then builds the detail from `HInterID` and `HBillNo`. The
                // header is inserted with `HDate` formatted as `yyyy-MM-dd` in the invariant
                // culture, and `HMakeDate` is set from `getdate()` using style 120 cut to ten
                // characters.
                omodel.HPeriod = lngPeriod;

                //BeginTran
                ((ClsSqlHelper)this.oCn).BeginTran();
                //删除历史出错单据
                ((ClsSqlHelper)oCn).RunProc("Delete From Kf_ICStockBillMain where HInterID=" + omodel.HInterID.ToString());

                ((ClsSqlHelper)oCn).RunProc("EXEC h_p_Kf_OtherInBackBillSub_Insert_NoSource " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                //新增单据
                ((ClsSqlHelper)oCn).RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate," +
                            "HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) " +
                            " values('" + SqlText(BillType) + "','" + SqlText(HBillSubType) + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "', " +
                            omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " +
                            omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," +
                            omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                //审核
                ((ClsSqlHelper)oCn).RunProc("Update Kf_ICStockBillMain Set HChecker='"+SqlText(omodel.HMaker)+"',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());
                //BEGIN：转换到ERP系统==================================================
                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_OtherInBackBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());
                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_OtherInBackBill_UpdateBillRelateData " + omodel.HInterID.ToString());
                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_OtherInBackBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());
                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_OtherInBackBill_UpdateStock " + omodel.HInterID.ToString());
                ((ClsSqlHelper)oCn).RunProc("exec h_p_IFK3_ToERP_OtherInBackBill_UpdateOrderStock " + omodel.HInterID.ToString());
                //END：转换到ERP系统==================================================

                //检查条码数量
                DataSet oDS = ((ClsSqlHelper)oCn).RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(), "h_p_KF_ICInventoryBarCodeQtyCtrl");
                // Before this check, the bill is marked checked, with `HBillStatus` 2 and the
                // maker as checker. Five ERP procedures then run in a fixed order: insert, relate
                // data, check, stock update and order stock update. All of them share the open
                // transaction. The barcode check procedure's first row gives a status in column 0,
                // where only 1 passes, and a message in column 1.
                if (ClsPub.isLong(oDS.Tables[0].Rows[0][0]) != 1)
                {
                    // The procedure's own message becomes the reason returned to the caller.
                    sReturn = ClsPub.isStrNull(oDS.Tables[0].Rows[0][1]);
                    ((ClsSqlHelper)oCn).RollBack();
                    // Rolling back here undoes the delete, the header insert, the checking and
                    // every ERP procedure, since all of them ran inside the same transaction.
                    return false;
                }

                // Commit happens only after the barcode quantity check has passed, so a partially
                // converted bill is never kept.
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)this.oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure rolls back and rethrows with its message in `sReturn`. This includes
                // a barcode check result with no rows, where reading `Rows[0]` throws.
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }

        }
    }
}
