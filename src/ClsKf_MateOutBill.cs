/*
 * Loads and saves a stock-out bill whose header is in Kf_ICStockBillMain and whose lines are in
 * Kf_ICStockBillSub, keeping the header in omodel, the lines in DetailColl and the scan records in
 * DetailSubColl. ShowBill fills omodel and DetailColl from the database by HInterID, and
 * ShowBill_Scheme fills DetailSubColl from Kf_ICStockBillSub_WMS. AddBill_PDA and AddBill_PDA_Red
 * write a bill that the caller has already put in omodel. Each first checks that the bill date
 * falls in an open year and period, then runs a delete, stored procedures, the header insert and a
 * check update in one transaction on the inherited oCn connection. The blue path then runs more
 * stored procedures and a barcode quantity check whose result decides whether to commit or roll
 * back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using DBUtility;
using Model;

/// <summary>
/// 物料生产领料
/// </summary>
namespace DAL
{
    /// <summary>
    /// Builds on the shared bill base; the constructor sets the inherited table keys and bill type
    /// that the query and insert methods below read.
    /// </summary>
    public class ClsKf_MateOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the current bill; ShowBill fills it, and both Add methods read every column
        /// value they insert from it, so callers must set HInterID, HBillNo, HDate and HMaker
        /// before saving.
        /// </summary>
        public ClsKf_MateOutBillMain omodel = new ClsKf_MateOutBillMain();
        /// <summary>
        /// Bill lines that ShowBill rebuilds from Kf_ICStockBillSub; the Add methods do not read
        /// it, because a stored procedure builds the lines.
        /// </summary>
        public List<ClsKf_MateOutBillSub> DetailColl = new List<ClsKf_MateOutBillSub>();
        /// <summary>
        /// Scan records of the bill that ShowBill_Scheme rebuilds.
        /// </summary>
        public List<ClsKf_MateOutBillScheme> DetailSubColl = new List<ClsKf_MateOutBillScheme>();
        //构造函数
        public ClsKf_MateOutBill()
        {
            // The line and header table names go into the inherited keys; the other three child
            // keys are left empty.
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "生产领料单";
            // BillType is written into HBillType of the saved header and filters the query in
            // ShowBill_Scheme, so changing it changes which scan rows are loaded; HBillSubType
            // goes into HBillSubType.
            BillType = "1204";
            HBillSubType = "1204";
        }
        ~ClsKf_MateOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b, and null becomes an empty string, which is stored as ''.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 显示单据自身信息
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so its digits go into the statement as a numeric comparison;
                // only the first returned row is read below.
                DataSet bModel = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");

                // A missing header returns false before DetailColl is cleared, so on this path
                // DetailColl keeps whatever an earlier call loaded.
                if (bModel.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // The year, period and id columns go through ClsPub converters, while most date
                // and person columns below stay as trimmed text.
                omodel.HYear = ClsPub.isLong(bModel.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(bModel.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(bModel.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(bModel.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(bModel.Tables[0].Rows[0]["HDate"]);
                // For a database null, ToString gives an empty string, so these text fields come
                // back as "" rather than null.
                omodel.HBillNo = (bModel.Tables[0].Rows[0]["HBillNo"]).ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(bModel.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = (bModel.Tables[0].Rows[0]["HRemark"]).ToString().Trim();
                omodel.HBackDate = (bModel.Tables[0].Rows[0]["HBackDate"]).ToString().Trim();
                omodel.HBacker = (bModel.Tables[0].Rows[0]["HBacker"]).ToString().Trim();
                omodel.HCheckDate = (bModel.Tables[0].Rows[0]["HCheckDate"]).ToString().Trim();
                omodel.HChecker = (bModel.Tables[0].Rows[0]["HChecker"]).ToString().Trim();
                omodel.HMaker = (bModel.Tables[0].Rows[0]["HMaker"]).ToString().Trim();
                omodel.HMakeDate = (bModel.Tables[0].Rows[0]["HMakeDate"]).ToString().Trim();
                omodel.HUpDateDate = (bModel.Tables[0].Rows[0]["HUpDateDate"]).ToString().Trim();
                omodel.HUpDater = (bModel.Tables[0].Rows[0]["HUpDater"]).ToString().Trim();
                omodel.HCloseDate = (bModel.Tables[0].Rows[0]["HCloseDate"]).ToString().Trim();
                omodel.HCloseMan = (bModel.Tables[0].Rows[0]["HCloseMan"]).ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(bModel.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = (bModel.Tables[0].Rows[0]["HDeleteDate"]).ToString().Trim();
                omodel.HDeleteMan = (bModel.Tables[0].Rows[0]["HDeleteMan"]).ToString().Trim();


                omodel.HSupID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HSupID"]);

                omodel.HWHID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HWHID"]);

                omodel.HSCWHID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HSCWHID"]);

                omodel.HEmpID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HEmpID"]);

                omodel.HManagerID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HManagerID"]);

                omodel.HSecManagerID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HSecManagerID"]);

                omodel.HKeeperID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HKeeperID"]);

                omodel.HDeptID = ClsPub.isLong(bModel.Tables[0].Rows[0]["HDeptID"]);

                omodel.HExplanation = ClsPub.isStrNull(bModel.Tables[0].Rows[0]["HExplanation"]);

                omodel.HInnerBillNo = ClsPub.isStrNull(bModel.Tables[0].Rows[0]["HInnerBillNo"]);

                omodel.HRedBlueFlag = ClsPub.isBool(bModel.Tables[0].Rows[0]["HRedBlueFlag"]);

                // The lines are read with the same key and no ORDER BY, so DetailColl follows
                // whatever row order the database returns.
                DataSet bdetailModel = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");

                // Cleared before the loop so that loading a second bill replaces the earlier lines
                // instead of adding to them.
                DetailColl.Clear();
                for (int i = 0; i < bdetailModel.Tables[0].Rows.Count; i++)
                {
                    ClsKf_MateOutBillSub bSubModel = new ClsKf_MateOutBillSub();
                    bSubModel.HInterID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HInterID"]);
                    bSubModel.HEntryID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HEntryID"]);
                    bSubModel.HSourceInterID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSourceInterID"]);
                    bSubModel.HSourceEntryID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSourceEntryID"]);
                    bSubModel.HSourceBillType = (bdetailModel.Tables[0].Rows[i]["HSourceBillType"]).ToString().Trim();
                    bSubModel.HSourceBillNo = (bdetailModel.Tables[0].Rows[i]["HSourceBillNo"]).ToString().Trim();
                    bSubModel.HRelationQty = ClsPub.isDoule(bdetailModel.Tables[0].Rows[i]["HRelationQty"]);
                    bSubModel.HRelationMoney = ClsPub.isDoule(bdetailModel.Tables[0].Rows[i]["HRelationMoney"]);
                    bSubModel.HCloseMan = ClsPub.isStrNull(bdetailModel.Tables[0].Rows[i]["HCloseMan"]);
                    bSubModel.HCloseType = ClsPub.isBool(bdetailModel.Tables[0].Rows[i]["HCloseType"]);
                    bSubModel.HEntryCloseDate = ClsPub.isDate(bdetailModel.Tables[0].Rows[i]["HEntryCloseDate"]);
                    bSubModel.HRemark = (bdetailModel.Tables[0].Rows[i]["HRemark"]).ToString().Trim();

                    bSubModel.HMaterID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HMaterID"]);
                    bSubModel.HPropertyID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HPropertyID"]);
                    bSubModel.HSecUnitID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSecUnitID"]);
                    bSubModel.HSecUnitRate = ClsPub.isSingle(bdetailModel.Tables[0].Rows[i]["HSecUnitRate"]);
                    bSubModel.HUnitID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HUnitID"]);
                    bSubModel.HQtyMust = ClsPub.isDoule(bdetailModel.Tables[0].Rows[i]["HQtyMust"]);
                    bSubModel.HQty = ClsPub.isDoule(bdetailModel.Tables[0].Rows[i]["HQty"]);
                    bSubModel.HPrice = ClsPub.isDoule(bdetailModel.Tables[0].Rows[i]["HPrice"]);
                    bSubModel.HMoney = ClsPub.isDoule(bdetailModel.Tables[0].Rows[i]["HMoney"]);

                    bSubModel.HWHID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HWHID"]);
                    bSubModel.HSCWHID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSCWHID"]);

                    bSubModel.HSPID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSPID"]);
                    bSubModel.HSCSPID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSCSPID"]);
                    bSubModel.HSPGroupID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSPGroupID"]);
                    bSubModel.HBatchNo = ClsPub.isStrNull(bdetailModel.Tables[0].Rows[i]["HBatchNo"]);

                    bSubModel.HPOOrderInterID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HPOOrderInterID"]);
                    bSubModel.HPOOrderEntryID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    bSubModel.HPOOrderBillNo = ClsPub.isStrNull(bdetailModel.Tables[0].Rows[i]["HPOOrderBillNo"]);

                    bSubModel.HSeOrderInterID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSeOrderInterID"]);
                    bSubModel.HSeOrderEntryID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    bSubModel.HSeOrderBillNo = ClsPub.isStrNull(bdetailModel.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    DetailColl.Add(bSubModel);
                    // Only the local reference is dropped; the object stays in DetailColl.
                    bSubModel = null;
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored and the exception is then thrown again, so on this path
                // the caller gets both sReturn and the exception; false is returned only for a
                // missing header.
                sReturn = ex.Message;
                throw ex;

            }
        }

        /// <summary>
        /// 显示Schme明细表
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                // with (nolock) reads without shared locks, so rows from transactions that have
                // not committed can appear; the HBillType filter leaves out scan rows of other
                // bill types that share this HInterID.
                DataSet bdetailModel = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_ICStockBillSub_WMS");
                DetailSubColl.Clear();
                for (int i = 0; i < bdetailModel.Tables[0].Rows.Count; i++)
                {
                    ClsKf_MateOutBillScheme bSubModel = new ClsKf_MateOutBillScheme();
                    // Each value is turned into a string before it is converted, unlike ShowBill,
                    // which passes the raw column value.
                    bSubModel.HInterID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HInterID"].ToString());
                    bSubModel.HEntryID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HEntryID"].ToString());
                    bSubModel.HItemID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HItemID"].ToString());
                    bSubModel.HBillType = bdetailModel.Tables[0].Rows[i]["HBillType"].ToString();
                    bSubModel.HMaterID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HMaterID"].ToString());
                    bSubModel.HProcID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HProcID"].ToString());
                    bSubModel.HWhID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HWhID"].ToString());
                    bSubModel.HGroupID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HGroupID"].ToString());
                    bSubModel.HQty = ClsPub.isDoule(bdetailModel.Tables[0].Rows[i]["HQty"].ToString());
                    bSubModel.HBarCode = bdetailModel.Tables[0].Rows[i]["HBarCode"].ToString();
                    bSubModel.HAddr = bdetailModel.Tables[0].Rows[i]["HAddr"].ToString();
                    bSubModel.HMaker = bdetailModel.Tables[0].Rows[i]["HMaker"].ToString();
                    bSubModel.HMakeDate = ClsPub.isDate(bdetailModel.Tables[0].Rows[i]["HMakeDate"].ToString());
                    bSubModel.HSourceInterID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    bSubModel.HSourceEntryID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    bSubModel.HSourceBillType = bdetailModel.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    bSubModel.HSourceBillNo = bdetailModel.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    bSubModel.HSourceItemID = ClsPub.isLong(bdetailModel.Tables[0].Rows[i]["HSourceItemID"].ToString());

                    DetailSubColl.Add(bSubModel);
                    bSubModel = null;
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// 物料领用单在K3中不会作相关处理
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="iType"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckKF(long lngBillKey, int iType, ref string sReturn)
        {
            // Returns true at once; it touches no database and ignores its parameters.
            return true;
        }

        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {

            try
            {
                string sMessage = "";
                int iYear = 0;
                int iPeriod = 0;
                // Works out the year and period from HDate and refuses dates the helper does not
                // allow; this runs before BeginTran, so a refusal needs no rollback.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPeriod, ref sMessage))
                {
                    sReturn = sMessage;
                    return false;
                }

                // The year and period from the check replace any values already in omodel, and
                // they are the ones written to the header.
                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;
                // Every statement from here runs in one transaction. The old header with the same
                // HInterID is deleted, so saving an existing id replaces its header. A procedure
                // builds the lines from the id and bill number. The header is then inserted with
                // HDate as invariant yyyy-MM-dd and the server date as HMakeDate, the relation
                // procedure runs, and HBillStatus is set to 2 with the maker as checker.
                oCn.BeginTran();

                //删除单据主表
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());


                //插入单据子表
                oCn.RunProc("EXEC h_p_Kf_MateOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                //插入单据主表
                oCn.RunProc("Insert Into Kf_ICStockBillMain"
                    + "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) "
                    + " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlStr(omodel.HMainSourceBillType) + "', "
                    + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "',convert(varchar(10),getdate(),120), "
                    + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + ","
                    + omodel.HSecManagerID.ToString() + ", "
                    + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");
                //上述不能在视图中重新取有些字段（取时需要用到单据时间）

                //修改PPBom的表头表身关系
                oCn.RunProc("exec h_p_Sc_UpDatePPBomRelation_Add " + omodel.HInterID.ToString());

                //直接审核
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlStr(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());

                //调用生成K3领料的相关物料到中间表
                oCn.RunProc("exec h_p_IFK3_ToERP_MateOutBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());

                //调用更新领料汇总表到u8
                oCn.RunProc("exec h_p_IFK3_ToERP_MateOutBill_UpdateBillRelateData " + omodel.HInterID.ToString());

                //调用对接返回K3进行审核
                oCn.RunProc("exec h_p_IFK3_ToERP_MateOutBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());

                //调用更新K3的相关单据库存数量（经过K3审核后才有库存）
                oCn.RunProc("exec h_p_IFK3_ToERP_MateOutBill_UpdateStock " + omodel.HInterID.ToString());

                //调用更新K3的相关订单确认单的已生成捡货单数量(物料领用单只有关联生产订单时才需要更新)
                oCn.RunProc("exec h_p_IFK3_ToERP_MateOutBill_UpdateOrderStock " + omodel.HInterID.ToString());

                //BarCode
                DataSet bUpdateModel = oCn.RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(), "h_p_KF_ICInventoryBarCodeQtyCtrl");
                // After the check update, interface procedures run in a fixed order: insert,
                // related-data update, check, stock update, order update; the stock update follows
                // the check step, as the existing comment says. The barcode quantity procedure
                // must then return a row whose first column is 1. Any other value rolls back every
                // step above, and the second column becomes the message. If it returns no rows,
                // Rows[0] throws and the catch rolls back instead.
                if (ClsPub.isLong(bUpdateModel.Tables[0].Rows[0][0]) != 1)
                {
                    // The message comes from the procedure, so the caller sees its text instead of
                    // a fixed message.
                    sReturn = ClsPub.isStrNull(bUpdateModel.Tables[0].Rows[0][1]);
                    oCn.RollBack();
                    return false;
                }

                // The message is set before Commit; if Commit throws, the catch replaces it with
                // the exception text.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Any statement that throws after BeginTran lands here, so the delete and inserts
                // are undone before the exception goes to the caller.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 新增红字单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA_Red(ref string sReturn)
        {

            try
            {
                string sMessage = "";
                int iYear = 0;
                int iPeriod = 0;
                // The same date check as the blue path, run before any transaction is opened.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPeriod, ref sMessage))
                {
                    sReturn = sMessage;
                    return false;
                }

                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;
                // The same steps as AddBill_PDA up to the check update, except that the lines come
                // from the red insert procedure. None of the interface procedures or the barcode
                // check run, so the bill commits whenever no statement throws.
                oCn.BeginTran();

                //删除单据主表
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());


                //插入单据子表
                oCn.RunProc("EXEC h_p_Kf_MateOutBillSub_Red_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                //插入单据主表
                oCn.RunProc("Insert Into Kf_ICStockBillMain"
                    + "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) "
                    + " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlStr(omodel.HMainSourceBillType) + "', "
                    + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "',convert(varchar(10),getdate(),120), "
                    + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + ","
                    + omodel.HSecManagerID.ToString() + ", "
                    + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");
                //上述不能在视图中重新取有些字段（取时需要用到单据时间）

                //修改PPBom的表头表身关系
                oCn.RunProc("exec h_p_Sc_UpDatePPBomRelation_Add " + omodel.HInterID.ToString());

                //直接审核
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlStr(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());

                // Returns the same success text as the blue path, so the message does not tell the
                // caller which path ran.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failure in any statement above rolls back the delete, the line procedure and
                // the header insert before the exception is thrown again.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
    }
}
