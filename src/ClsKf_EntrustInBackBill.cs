/*
 * Loads and saves an outsourced stock-return bill, using the header table Kf_ICStockBillMain and
 * the line table Kf_ICStockBillSub through the inherited connection oCn. ShowBill fills omodel and
 * DetailColl for one HInterID, and ShowBill_Scheme fills DetailSubColl from the WMS line table,
 * filtered by this bill's BillType. AddBill_PDA_NoSource works the other way and writes from
 * omodel. It checks the year and period first. Then, in one transaction, it replaces the header,
 * has a stored procedure write the lines, marks the bill checked, runs the ERP procedures and
 * checks barcode stock, and finally commits or rolls back. The caller must fill omodel (at least
 * HInterID, HBillNo, HDate and HBillerID) before saving, because the save reads neither DetailColl
 * nor DetailSubColl.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;
using DBUtility;   
using Pub_Class;
using Model;



namespace DAL
{
    /// <summary>
    /// 单据模型
    /// </summary>
    public class ClsKf_EntrustInBackBill : ClsXt_BaseBill
    {

        #region 变量声明

        /// <summary>
        /// 对应单据主表内容
        /// </summary>
        public ClsKf_ICStockBillMain omodel = new ClsKf_ICStockBillMain();

        //对应单据明细表
        public List<ClsKf_ICStockBillSub> DetailColl = new List<ClsKf_ICStockBillSub>();

        //对应单据排产子表对象
        public List<ClsKf_ICStockBillScheme> DetailSubColl = new List<ClsKf_ICStockBillScheme>();
        #endregion


        #region 构造函数
        /// <summary>
        /// 创建单据所有相关的数据表
        /// </summary>
        public ClsKf_EntrustInBackBill()
        {
            //必须设置字符变量。

            //对应单据明细表额外子表的KEY
            this.MvarItemKeySub = "Kf_ICStockBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";

            //单据主表的KEY
            this.MvarItemKey = "Kf_ICStockBillMain";

            //报表名：系统将根据“报表名”找出单据的打印格式文件
            this.MvarReportTitle = "委外退库单";

            //单据类型
            BillType = "1246";
            // BillType and HBillSubType get the same code. BillType filters the rows in
            // ShowBill_Scheme, and both values are written into the header by
            // AddBill_PDA_NoSource.
            HBillSubType = "1246";


        }
        #endregion


        #region 析构

        /// <summary>
        /// The finalizer only drops the reference to the detail list. It closes no connection and
        /// clears neither omodel nor DetailSubColl.
        /// </summary>
        ~ClsKf_EntrustInBackBill()
        {
            DetailColl = null;

        }
        #endregion


        /// <summary>
        /// 将文本中的单引号转义，以便写入SQL语句
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles each single quote, so O'Brien becomes O''Brien. A null value becomes an
            // empty string, so callers never pass null into the concatenated SQL.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


        /// <summary>
        /// 读单据表头与分录
        /// 返回值：true为成功，false为失败
        /// </summary>        
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // One DataSet variable is reused: it holds the header query first and is then replaced
            // by the line query.
            DataSet Xdata;
            try
            {
                //先读表头
                Xdata = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // With no header row the method returns false before the lines are read. omodel
                // and DetailColl then keep whatever they held before.
                if (Xdata.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //创建实体数据对象
                omodel.HYear = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HYear"]);
                // Numeric, date and flag columns go through the ClsPub converters. Text columns
                // are read with ToString().Trim(), so a database null becomes an empty string.
                omodel.HPeriod = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(Xdata.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(Xdata.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(Xdata.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = Xdata.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(Xdata.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = Xdata.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates are kept as trimmed text,
                // unlike HDate, which is converted with ClsPub.isDate.
                omodel.HBackDate = Xdata.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Xdata.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Xdata.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Xdata.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = Xdata.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Xdata.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Xdata.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Xdata.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = Xdata.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Xdata.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(Xdata.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = Xdata.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Xdata.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                // These header fields are the same set that AddBill_PDA_NoSource writes back into
                // Kf_ICStockBillMain, so a column added in one place needs the matching change in
                // the other.
                omodel.HSupID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(Xdata.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(Xdata.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(Xdata.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(Xdata.Tables[0].Rows[0]["HRedBlueFlag"]);

                //在读明细分录
                Xdata = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // The list is cleared only once the header has been found, so loading a second
                // bill replaces the lines instead of appending to them.
                DetailColl.Clear();
                // The query has no ORDER BY, so lines are added in the order the database returns
                // them, not necessarily by HEntryID.
                for (int i = 0; i < Xdata.Tables[0].Rows.Count; i++)
                {
                    // A fresh object is built for each row, so each list entry is independent of
                    // the DataSet after loading.
                    Model.ClsKf_ICStockBillSub oDetal = new Model.ClsKf_ICStockBillSub();
                    //创建实体数据对象

                    oDetal.HInterID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HInterID"]);
                    oDetal.HEntryID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HEntryID"]);
                    oDetal.HSourceInterID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetal.HSourceEntryID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetal.HSourceBillType = Xdata.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetal.HSourceBillNo = Xdata.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetal.HRelationQty = ClsPub.isDoule(Xdata.Tables[0].Rows[i]["HRelationQty"]);
                    oDetal.HRelationMoney = ClsPub.isDoule(Xdata.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetal.HCloseMan = ClsPub.isStrNull( Xdata.Tables[0].Rows[i]["HCloseMan"]);
                    oDetal.HCloseType = ClsPub.isBool( Xdata.Tables[0].Rows[i]["HCloseType"]);
                    oDetal.HEntryCloseDate = ClsPub.isDate(Xdata.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetal.HRemark = Xdata.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    oDetal.HMaterID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HMaterID"]);
                    oDetal.HPropertyID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HPropertyID"]);
                    oDetal.HSecUnitID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate is read as a single-precision value, while
                    // quantities, prices and amounts are read as doubles.
                    oDetal.HSecUnitRate = ClsPub.isSingle(Xdata.Tables[0].Rows[i]["HSecUnitRate"]);
                    oDetal.HUnitID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HUnitID"]);
                    oDetal.HQtyMust = ClsPub.isDoule(Xdata.Tables[0].Rows[i]["HQtyMust"]);
                    oDetal.HQty = ClsPub.isDoule(Xdata.Tables[0].Rows[i]["HQty"]);
                    oDetal.HPrice = ClsPub.isDoule(Xdata.Tables[0].Rows[i]["HPrice"]);
                    oDetal.HMoney = ClsPub.isDoule(Xdata.Tables[0].Rows[i]["HMoney"]);
                    oDetal.HWHID = ClsPub.isLong( Xdata.Tables[0].Rows[i]["HWHID"]);
                    oDetal.HSCWHID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSCWHID"]);
                    oDetal.HSPID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSPID"]);
                    oDetal.HSCSPID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSCSPID"]);
                    oDetal.HSPGroupID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSPGroupID"]);
                    oDetal.HBatchNo = ClsPub.isStrNull(Xdata.Tables[0].Rows[i]["HBatchNo"]);
                    oDetal.HPOOrderInterID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HPOOrderInterID"]);
                    oDetal.HPOOrderEntryID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    oDetal.HPOOrderBillNo = ClsPub.isStrNull(Xdata.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    oDetal.HSeOrderInterID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oDetal.HSeOrderEntryID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oDetal.HSeOrderBillNo = ClsPub.isStrNull(Xdata.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(oDetal);
                    oDetal = null;
                }

                // The success message is set only after all lines have been loaded.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ErrMsg)
            {
                // sReturn is a ref parameter, so the caller's variable already holds the error
                // text when the exception is rethrown.
                sReturn = ErrMsg.Message;
                throw ErrMsg;
            }

        }

        /// <summary>
        /// 读单据包含排产子表
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            // Only the WMS line table is read here; the header in omodel is left untouched. The
            // query uses nolock, so it can see rows from transactions that have not yet committed.
            DataSet Xdata;
            try
            {
                //在读明细分录
                Xdata = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='"+BillType+"'", "Kf_ICStockBillSub_WMS");
                // The list is cleared before filling, so each call holds only the current bill's
                // rows for BillType.
                DetailSubColl.Clear();
                for (int i = 0; i < Xdata.Tables[0].Rows.Count; i++)
                {
                    //创建实体数据对象
                    Model.ClsKf_ICStockBillScheme oDetal = new Model.ClsKf_ICStockBillScheme();

                    // Each column is turned into a string before conversion, so a database null
                    // reaches the ClsPub converters as an empty string.
                    oDetal.HInterID = ClsPub.isLong(Xdata.Tables[0].Rows[i]["HInterID"].ToString());
                    oDetal.HEntryID =  ClsPub.isLong(Xdata.Tables[0].Rows[i]["HEntryID"].ToString());
                    oDetal.HItemID =  ClsPub.isLong(Xdata.Tables[0].Rows[i]["HItemID"].ToString());
                    oDetal.HBillType = Xdata.Tables[0].Rows[i]["HBillType"].ToString();
                    oDetal.HMaterID =  ClsPub.isLong(Xdata.Tables[0].Rows[i]["HMaterID"].ToString());
                    oDetal.HProcID =  ClsPub.isLong(Xdata.Tables[0].Rows[i]["HProcID"].ToString());
                    oDetal.HWhID =  ClsPub.isLong(Xdata.Tables[0].Rows[i]["HWhID"].ToString());
                    oDetal.HGroupID =  ClsPub.isLong(Xdata.Tables[0].Rows[i]["HGroupID"].ToString());
                    oDetal.HQty =  ClsPub.isDoule(Xdata.Tables[0].Rows[i]["HQty"].ToString());
                    oDetal.HBarCode = Xdata.Tables[0].Rows[i]["HBarCode"].ToString();
                    oDetal.HAddr = Xdata.Tables[0].Rows[i]["HAddr"].ToString();
                    oDetal.HMaker = Xdata.Tables[0].Rows[i]["HMaker"].ToString();
                    oDetal.HMakeDate = ClsPub.isDate(Xdata.Tables[0].Rows[i]["HMakeDate"].ToString());
                    oDetal.HSourceInterID =  ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oDetal.HSourceEntryID =  ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oDetal.HSourceBillType = Xdata.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    oDetal.HSourceBillNo = Xdata.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    oDetal.HSourceItemID =  ClsPub.isLong(Xdata.Tables[0].Rows[i]["HSourceItemID"].ToString());
                    DetailSubColl.Add(oDetal);
                    oDetal = null;
                }

                // An empty result is not treated as failure: the method still returns true, with
                // DetailSubColl empty.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ErrMsg)
            {
                // The message is copied into the ref parameter before the exception is rethrown to
                // the caller.
                sReturn = ErrMsg.Message;
                throw ErrMsg;
            }

        }

        /// <summary>
        /// 保存单据(PDA无来源单)
        /// 返回值：true为成功，false为失败
        /// </summary>
        public bool AddBill_PDA_NoSource(ref string sReturn)
        {
            try
            {
                // str receives the reason when the date falls outside an allowed year and period.
                string str = "";
                int HYear = 0;
                int HPeriod = 0;
                // The year and period are derived from omodel.HDate. A refusal returns false
                // before any transaction starts, so nothing has to be undone.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(this.omodel.HDate, ref HYear, ref HPeriod, ref str))
                {
                    sReturn = str;
                    return false;
                }
                // Any year or period the caller set is overwritten by the values derived from the
                // date.
                this.omodel.HYear = HYear;
                this.omodel.HPeriod = HPeriod;
                //开始事务
                oCn.BeginTran();

                //删除已有的数据，以保证主键ID不变
                oCn.RunProc("Delete From Kf_ICStockBillMain where HInterID=" + omodel.HInterID.ToString());
                // The header row was deleted just before this call, so the same HInterID is reused
                // when the header is inserted again below. The lines are written by this stored
                // procedure from the bill ID and escaped bill number, not from DetailColl. In that
                // header insert, HDate is formatted as yyyy-MM-dd with the invariant culture, and
                // HMakeDate is the server date cut to ten characters by style 120.
                oCn.RunProc("EXEC h_p_Kf_EntrustInBackBillSub_Insert_NoSource " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");


                //新增到主表
                oCn.RunProc("Insert Into Kf_ICStockBillMain" +
                    "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate," +
                    "HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag" + ") " +
                    " values(" +
                    "'" + BillType + "','" + HBillSubType + "'," +
                    omodel.HInterID.ToString() + ",'" +
                    SqlText(omodel.HBillNo) + "','" + this.omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + this.omodel.HMainSourceBillType + "', " +
                    omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" +
                     SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " +
                     omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," +
                     omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " +
                      omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" +
                      SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                //更新审核信息
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());

                //新增到ERP系统中
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBackBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());
                // The ERP procedures run in a fixed order: insert, update related data, check,
                // update stock, then update order stock. All of them share the open transaction,
                // so an exception in any one rolls back the header, the lines and the earlier ERP
                // steps together. HBillerID is passed to the insert and check procedures and must
                // be set by the caller.
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBackBill_UpdateBillRelateData " + omodel.HInterID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBackBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBackBill_UpdateStock " + omodel.HInterID.ToString());
                oCn.RunProc("exec h_p_IFK3_ToERP_EntrustInBackBill_UpdateOrderStock " + omodel.HInterID.ToString());
                //检查该条码是否 超过仓库存 BEGIN

                DataSet inventoryqtydata = oCn.RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(),"h_p_KF_ICInventoryBarCodeQtyCtrl");

                // The barcode quantity check returns a row whose first column is 1 when stock is
                // sufficient. Any other value fails the save. If the procedure returns no row,
                // Rows[0] throws, and the catch block rolls back as well.
                if (ClsPub.isLong(inventoryqtydata.Tables[0].Rows[0][0])== 1)
                {
	
                }
                else
	            {
                    // The second column carries the procedure's explanation, which is handed back
                    // to the caller through sReturn.
                    sReturn = ClsPub.isStrNull(inventoryqtydata.Tables[0].Rows[0][1]);
                    // Rolling back here undoes everything written since BeginTran, including the
                    // ERP updates, before false is returned.
                    oCn.RollBack();
                    return false;
	            }

                //检查该条码是否 超过仓库存 END
                sReturn = "新增单据成功！";
                // The commit happens only after the stock check passes. If the commit itself
                // throws, the catch block replaces the success message with the error text.
                oCn.Commit();
                return true;
            }
            catch (Exception ErrMsg)
            {
                // Any exception raised inside the transaction ends here: the message is copied,
                // the transaction is rolled back, and the exception is rethrown instead of
                // returning false.
                sReturn = ErrMsg.Message;
                oCn.RollBack();
                throw ErrMsg;
            }
        }
    }
}
