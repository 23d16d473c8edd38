/*
 * Reads and writes one stock bill: a header held in omodel, detail lines in DetailColl and WMS
 * lines in DetailSubColl. ShowBill loads the header from Kf_ICStockBillMain and the detail lines
 * from the table named by MvarItemKeySub. ShowBill_Scheme separately loads DetailSubColl from
 * Kf_ICStockBillSub_WMS rows of this bill type. AddBill_PDA_NoSource expects the caller to fill
 * omodel first, including HInterID, HBillNo, HDate and HBillerID. It then runs a fixed chain of
 * SQL statements and stored procedures inside one transaction on the inherited oCn connection,
 * using the inherited sSql field as scratch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;
using Pub_Control;
namespace DAL
{
    /// <summary>
    /// oCn, sSql, BillType, HBillSubType and the MvarItemKey* and MvarReportTitle members are not
    /// declared here, so they come from the ClsXt_BaseBill base class.
    /// </summary>
    public class ClsKf_OtherOutBackBill: DBUtility.ClsXt_BaseBill 
    {

        /// <summary>
        /// 单据模型
        /// </summary>
        public Model.ClsKf_ICStockBillMain omodel = new ClsKf_ICStockBillMain();

        /// <summary>
        /// 单据体集合
        /// </summary>
        public List<Model.ClsKf_ICStockBillSub> DetailColl = new List<ClsKf_ICStockBillSub>();

        /// <summary>
        /// 子单据体集合
        /// </summary>
        public List<Model.ClsKf_ICStockBillScheme> DetailSubColl = new List<ClsKf_ICStockBillScheme>();


        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsKf_OtherOutBackBill()
        {
            // MvarItemKeySub is both the detail table that ShowBill queries and the name given to
            // the returned DataSet table, so changing it changes which table is read.
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // The header table name, used here only as the DataSet table name; the header query in
            // ShowBill names Kf_ICStockBillMain directly.
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "其他出库单（红字）";
            // BillType filters the WMS rows in ShowBill_Scheme and is written into HBillType by
            // AddBill_PDA_NoSource; HBillSubType is written alongside it with the same code.
            BillType = "1249";
            HBillSubType = "1249";
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsKf_OtherOutBackBill()
        {
            // The finalizer clears only the DetailColl reference; omodel and DetailSubColl are
            // left as they are.
            DetailColl = null;
        }

        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string SqlStr(string value)
        {
            // Doubles every single quote so the value can sit inside a '...' SQL literal, for
            // example a'b becomes a''b; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>true 为成功 false为失败</returns>
        public override Boolean ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so the concatenated filter holds only digits; only Rows[0] of
                // the result is read below.
                DataSet ds = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                // When no header is found the method returns false before touching omodel or
                // DetailColl, so both keep whatever the previous call loaded.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Text and date-time columns such as HBillNo and HMakeDate are kept as trimmed
                // strings; a DBNull value turns into an empty string through ToString.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);
                // This second query reads the bill's detail lines under the same HInterID from the
                // table set in the constructor.
                DataSet ds1 = oCn.RunProcReturn("Select * from " + MvarItemKeySub + " Where HInterID=" + lngBillKey.ToString(), MvarItemKeySub);
                // Clearing first means the list holds only this bill's lines afterwards, and it
                // stays empty when the bill has no detail rows.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_ICStockBillSub temp = new ClsKf_ICStockBillSub();
                    temp.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    temp.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    temp.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    temp.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    temp.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    temp.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    temp.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    temp.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    temp.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    temp.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    temp.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    temp.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    temp.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    temp.HPropertyID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPropertyID"]);
                    temp.HSecUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSecUnitID"]);
                    temp.HSecUnitRate = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HSecUnitRate"]);
                    temp.HUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HUnitID"]);
                    temp.HQtyMust = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQtyMust"]);
                    temp.HQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);
                    temp.HPrice = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HPrice"]);
                    temp.HMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HMoney"]);
                    temp.HWHID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HWHID"]);
                    temp.HSCWHID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSCWHID"]);
                    temp.HSPID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSPID"]);
                    temp.HSCSPID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSCSPID"]);
                    temp.HSPGroupID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSPGroupID"]);
                    temp.HBatchNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBatchNo"]);
                    temp.HPOOrderInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPOOrderInterID"]);
                    temp.HPOOrderEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    temp.HPOOrderBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    temp.HSeOrderInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeOrderInterID"]);
                    temp.HSeOrderEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    temp.HSeOrderBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(temp);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the caller's variable holds the message even
                // though the exception is rethrown to it.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// 显示单据【要用于子单据展示】
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>true 为成功 false为失败</returns>
        public Boolean ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Rows are read with nolock and limited to this bill's HInterID and to BillType,
                // so WMS rows under the same HInterID but another bill type are skipped.
                DataSet ds1 = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + this.BillType + "'", "Kf_ICStockBillSub_WMS");
                // Emptied before the loop, so a bill with no WMS rows leaves DetailSubColl empty
                // rather than holding the last bill's rows.
                DetailSubColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_ICStockBillScheme temp = new ClsKf_ICStockBillScheme();
                    // Each column is turned into a string before conversion, unlike ShowBill,
                    // which passes the raw column values to ClsPub.
                    temp.HInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"].ToString());
                    temp.HEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"].ToString());
                    temp.HItemID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HItemID"].ToString());
                    temp.HBillType = ds1.Tables[0].Rows[i]["HBillType"].ToString();
                    temp.HMaterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"].ToString());
                    temp.HProcID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HProcID"].ToString());
                    temp.HWhID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HWhID"].ToString());
                    temp.HGroupID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HGroupID"].ToString());
                    temp.HQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"].ToString());
                    temp.HBarCode = ds1.Tables[0].Rows[i]["HBarCode"].ToString();
                    temp.HAddr = ds1.Tables[0].Rows[i]["HAddr"].ToString();
                    temp.HMaker = ds1.Tables[0].Rows[i]["HMaker"].ToString();
                    temp.HMakeDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[i]["HMakeDate"].ToString());
                    temp.HSourceInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    temp.HSourceEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    temp.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    temp.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    temp.HSourceItemID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceItemID"].ToString());
                    DetailSubColl.Add(temp);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // As in ShowBill, the message is stored in the caller's variable and then the
                // exception propagates.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// 无来源新增单据PDA
        /// </summary>
        /// <param name="sReturn">返回信息</param>
        /// <returns>true为成功 false为失败</returns>
        public Boolean AddBill_PDA_NoSource(ref string sReturn)
        {
            try
            {
                string errInfo = "";
                int lngYear = 0;
                int lngPer = 0;
                // Derives the accounting year and period from HDate; on failure it returns errInfo
                // before any transaction starts, so nothing is written.
                if (Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref lngYear, ref lngPer, ref errInfo) == false)
                {
                    sReturn = errInfo;
                    return false;
                }
                omodel.HYear = lngYear;
                omodel.HPeriod = lngPer;
                // Every statement from here to Commit shares one transaction; any exception lands
                // in the catch, which rolls all of it back.
                oCn.BeginTran();
                //删除单据
                sSql = "Delete From Kf_ICStockBillMain where HInterID=" + omodel.HInterID.ToString();
                oCn.RunProc(sSql);
                //插入无来源表体
                sSql = "EXEC h_p_Kf_OtherOutBackBillSub_Insert_NoSource " + omodel.HInterID.ToString()+",'"+SqlStr(omodel.HBillNo) +"'";
                oCn.RunProc(sSql);
                //插入单据
                sSql = "Insert Into Kf_ICStockBillMain "
                     + "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) "
                     + "  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','"+SqlStr(omodel.HMainSourceBillType)+"', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString()
                     + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString( omodel.HRedBlueFlag) + ") ";
                oCn.RunProc(sSql);
                //审核
                sSql = "Update Kf_ICStockBillMain Set HChecker='" + SqlStr(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString();
                oCn.RunProc(sSql);
                //复制数据
                sSql = "exec h_p_IFK3_ToERP_OtherOutBackBill_Insert " + omodel.HInterID.ToString()+",'"+SqlStr(omodel.HBillNo)+"',"+omodel.HBillerID.ToString()  ;
                oCn.RunProc(sSql);

                //修改表头字段
                sSql = "exec h_p_IFK3_ToERP_OtherOutBackBill_UpdateBillRelateData " + omodel.HInterID.ToString();
                oCn.RunProc(sSql);
                //审核
                sSql = "exec h_p_IFK3_ToERP_OtherOutBackBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString();
                // Second check step, done by procedure with the biller id, separate from the
                // direct status update above.
                oCn.RunProc(sSql);
                //更新库存
                sSql = "exec h_p_IFK3_ToERP_OtherOutBackBill_UpdateStock " + omodel.HInterID.ToString();
                // Stock is updated only after both check steps, and order-level stock after that.
                oCn.RunProc(sSql);
                //更新订单库存
                sSql = "exec h_p_IFK3_ToERP_OtherOutBackBill_UpdateOrderStock " + omodel.HInterID.ToString();
                oCn.RunProc(sSql);
                // The success message is set before Commit; if Commit throws, the catch replaces
                // it with the exception text.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // RollBack undoes the delete, the inserts and every procedure call made since
                // BeginTran, and then the exception is rethrown to the caller.
                oCn.RollBack();
                throw ex;
            }
        }
    }
}
