/*
 * Loads and saves one stock bill, made of a header in Kf_ICStockBillMain and detail rows in
 * Kf_ICStockBillSub, with the table names and bill type 1247 set in the constructor. ShowBill
 * reads the header into omodel and the detail rows into DetailColl. ShowBill_Scheme reads the scan
 * rows for the same bill and type from Kf_ICStockBillSub_WMS into DetailSubColl.
 * AddBill_PDA_NoSource works the other way: it takes omodel as the caller filled it, checks the
 * accounting period, then runs every database write and ERP procedure in a single transaction. The
 * relation methods read omodel.HMainSourceBillType, so that field must be loaded, for example by
 * ShowBill, before the base class calls them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// Bill handler built on ClsXt_BaseBill. It overrides the relation hooks and ShowBill and adds
    /// a scan-row loader and a single-call save for PDA postings.
    /// </summary>
    public class ClsKf_SellOutBackBill : ClsXt_BaseBill
    {
        #region 字段定义
        /// <summary>
        /// Header state shared by every method. ShowBill fills it, AddBill_PDA_NoSource reads it,
        /// and the relation methods branch on its HMainSourceBillType.
        /// </summary>
        public ClsKf_ICStockBillMain omodel = new ClsKf_ICStockBillMain();
        /// <summary>
        /// Detail rows from Kf_ICStockBillSub. ShowBill rebuilds the list on each call.
        /// </summary>
        public List<ClsKf_ICStockBillSub> DetailColl = new List<ClsKf_ICStockBillSub>();
        /// <summary>
        /// Scan rows from Kf_ICStockBillSub_WMS. ShowBill_Scheme rebuilds the list on each call.
        /// </summary>
        public List<ClsKf_ICStockBillScheme> DetailSubColl = new List<ClsKf_ICStockBillScheme>();
        #endregion
        #region 构造函数
        /// <summary>
        /// Sets the inherited table names and titles. Sub tables 2 to 4 are left empty, and
        /// BillType and HBillSubType both get the same code, which ShowBill_Scheme and the header
        /// insert both use.
        /// </summary>
        public ClsKf_SellOutBackBill()
        {
            //从表1表名
            MvarItemKeySub = "Kf_ICStockBillSub";
            //从表2表名
            MvarItemKeySub2 = "";
            //从表3表名
            MvarItemKeySub3 = "";
            //从表4表名
            MvarItemKeySub4 = "";
            //主表表名
            MvarItemKey = "Kf_ICStockBillMain";
            //单据名称
            MvarReportTitle= "销售退库单";
            //单据类型
            BillType = "1247";
            HBillSubType = "1247";
        }
        ~ClsKf_SellOutBackBill()
        {
            DetailColl = null;
        }
        #endregion
        #region 方法
        #region 删除关联关系
        /// <summary>
        /// Calls the delete-relation procedure with the bill's interior ID, but only when the
        /// loaded source type equals the return-notice value. Any other value, including an empty
        /// string, leaves the database unchanged.
        /// </summary>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            try
            {
                if (this.omodel.HMainSourceBillType == "退货通知单")
                {
                    // The interior ID is a long, so it is added to the EXEC text as a plain number
                    // and needs no quoting.
                    oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Back_Del " + lngBillKey.ToString());
                }
                else if (this.omodel.HMainSourceBillType == "发货通知单")
                {

                }
            }
            catch (Exception ex)
            {
                // Procedure failures go straight to the caller. sReturn is never assigned in this
                // method.
                throw ex;
            }
        }
        #endregion
        #region 增加关联关系
        /// <summary>
        /// The add-side twin of DeleteRelation. It uses the same source-type test and sends the
        /// interior ID to the add-relation procedure.
        /// </summary>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {
            try
            {
                if (this.omodel.HMainSourceBillType == "退货通知单")
                {
                    // Runs only for the return-notice source type. The empty branch for the
                    // delivery-notice value does nothing.
                    oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Back_Add " + lngBillKey.ToString());
                }
                else if (this.omodel.HMainSourceBillType == "发货通知单")
                {

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region 显示单据
        /// <summary>
        /// Fills omodel and DetailColl for one HInterID with two plain selects. It returns false
        /// with a message if no header exists, and true once both sets are loaded.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //主表
                DataSet ds = this.oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // A missing header stops the load before anything else is touched, so omodel and
                // DetailColl keep their earlier contents.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first row is read. HInterID is expected to identify one header, and any
                // extra rows are ignored.
                omodel.HMainSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMainSourceBillType"]);

                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Text columns read with ToString().Trim() turn a DBNull into an empty string.
                // Other columns go through the ClsPub converters.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // The back, check, make, update, close and delete dates are kept as trimmed text,
                // not converted with isDate. A null column gives an empty string.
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
                // HCloseType and HRedBlueFlag are read as booleans through ClsPub.isBool.
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);

                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                //自定义字段
                omodel.HSellSID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSellSID"]);
                omodel.HCurID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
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

                omodel.HLinkMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkMan"]);
                omodel.HLinkPhone = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HConveyCompID = ClsPub.isLong(ds.Tables[0].Rows[0]["HConveyCompID"]);
                omodel.HConveyTypeID = ClsPub.isLong(ds.Tables[0].Rows[0]["HConveyTypeID"]);
                omodel.HConveyMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HConveyMoney"]);
                omodel.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSeOrderBillNo"]);

                //子表
                DataSet ds2 = this.oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Clearing first means a second ShowBill call replaces the detail rows instead of
                // adding to them.
                DetailColl.Clear();
                // Each result row becomes one ClsKf_ICStockBillSub, added in the order the query
                // returns them. The select has no ORDER BY.
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ClsKf_ICStockBillSub omodel2 = new ClsKf_ICStockBillSub();

                    omodel2.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    omodel2.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    omodel2.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel2.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel2.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel2.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodel2.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    omodel2.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel2.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    omodel2.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    omodel2.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel2.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodel2.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    omodel2.HPropertyID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPropertyID"]);
                    omodel2.HSecUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSecUnitID"]);
                    // HSecUnitRate, HCostMoney and HCostPrice are converted with isSingle, while
                    // the other amounts use isDoule.
                    omodel2.HSecUnitRate = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodel2.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);
                    omodel2.HQtyMust = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyMust"]);
                    omodel2.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    omodel2.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                    omodel2.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);
                    omodel2.HSalePrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HSalePrice"]);
                    omodel2.HCostMoney = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HCostMoney"]);
                    omodel2.HCostPrice = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HCostPrice"]);

                    omodel2.HWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWHID"]);
                    omodel2.HSCWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCWHID"]);
                    omodel2.HSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPID"]);
                    omodel2.HSCSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCSPID"]);
                    omodel2.HSPGroupID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPGroupID"]);
                    omodel2.HBatchNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBatchNo"]);

                    omodel2.HEngineNum = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HEngineNum"]);
                    omodel2.HUnderPanNum = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HUnderPanNum"]);
                    omodel2.HLeaveFactCard = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HLeaveFactCard"]);

                    omodel2.HPOOrderInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodel2.HPOOrderEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodel2.HPOOrderBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HPOOrderBillNo"]);

                    omodel2.HSeOrderInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodel2.HSeOrderEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodel2.HSeOrderBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    // Only the header columns listed above and these detail columns are copied.
                    // Other columns in the tables are not read.
                    this.DetailColl.Add(omodel2);
                }



                // The success message is set only after both the header and the detail rows have
                // loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so a caller that catches the rethrown exception
                // still sees the message text here.
                sReturn = ex.Message;
                throw ex;
            }

        }
        /// <summary>
        /// Loads the scan rows for one bill into DetailSubColl. The HBillType filter uses
        /// this.BillType, so only rows tagged with the constructor's code are returned. An empty
        /// result still returns true.
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {

                // with (nolock) reads the table without taking shared locks, so rows from open
                // transactions may be included.
                DataSet ds2 = this.oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + this.BillType + "'", "Kf_ICStockBillSub_WMS");
                // Clearing first keeps repeated calls from stacking duplicate scan rows.
                DetailSubColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ClsKf_ICStockBillScheme omodel2 = new ClsKf_ICStockBillScheme();
                    // Every value is turned to a string with ToString before conversion, so a
                    // DBNull arrives at the ClsPub converter as an empty string.
                    omodel2.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"].ToString());
                    omodel2.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"].ToString());
                    omodel2.HItemID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HItemID"].ToString());
                    omodel2.HBillType = ds2.Tables[0].Rows[i]["HBillType"].ToString();
                    omodel2.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"].ToString());
                    omodel2.HProcID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcID"].ToString());
                    omodel2.HWhID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWhID"].ToString());
                    omodel2.HGroupID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HGroupID"].ToString());
                    omodel2.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"].ToString());
                    omodel2.HBarCode = ds2.Tables[0].Rows[i]["HBarCode"].ToString();
                    omodel2.HAddr = ds2.Tables[0].Rows[i]["HAddr"].ToString();
                    omodel2.HMaker = ds2.Tables[0].Rows[i]["HMaker"].ToString();
                    omodel2.HMakeDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HMakeDate"].ToString());
                    omodel2.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    omodel2.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    omodel2.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    omodel2.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    omodel2.HSourceItemID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceItemID"].ToString());
                    // Each WMS row gives one ClsKf_ICStockBillScheme with its source bill link
                    // fields.
                    this.DetailSubColl.Add(omodel2);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // As in ShowBill, the message is left in sReturn and the exception is still
                // rethrown.
                throw ex;
            }
        }
        #endregion
        #region 新增单据---PDA扫描直接落单入库---物料，客户，仓库
        /// <summary>
        /// 新增单据---物料，客户，仓库
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA_NoSource(ref string sReturn)
        {
            // Saves the bill held in omodel: a period check first, then every write inside one
            // transaction. omodel must already have HInterID, HBillNo, HDate, HMaker, HBillerID
            // and the header IDs set.
            try
            {
                //*************************************************************************************
                string sIsType = "";
                //先检查是否在录入日期的年度和期间内
                int iYear = 0;
                int iPeriod = 0;
                // Fun_AllowYearPeriod works out the year and period from HDate or returns a reason
                // in sIsType. A refusal returns false before the transaction begins, so nothing is
                // written.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPeriod, ref sIsType))
                {
                    sReturn = sIsType;
                    return false;
                }
                // The computed year and period replace whatever the caller left in omodel and go
                // into the header insert.
                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;

                //********************************************************************************
                this.oCn.BeginTran();
                //防止重复
                oCn.RunProc("Delete From Kf_ICStockBillMain where HInterID=" + omodel.HInterID.ToString());
                // The delete just before this line removes any header with the same HInterID, so
                // posting again replaces the header instead of duplicating it. The detail
                // procedure then gets the interior ID and the quote-escaped bill number before the
                // header row is inserted.
                oCn.RunProc("EXEC h_p_Kf_SellOutBackBillSub_Insert_NoSource " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                //插入主表
                oCn.RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values(" +
                     "'" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlStr(omodel.HMainSourceBillType) + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + "," +
                     "'" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " +
                     omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " +
                     omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + "," +
                     "'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                //设置单据状态
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlStr(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());

                //落ERP单据
                oCn.RunProc("exec h_p_IFK3_ToERP_SellOutBackBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());
                //更新中间表
                oCn.RunProc("exec h_p_IFK3_ToERP_SellOutBackBill_UpdateBillRelateData " + omodel.HInterID.ToString());
                //审核ERP单据
                oCn.RunProc("exec h_p_IFK3_ToERP_SellOutBackBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());

                //更新现存量
                oCn.RunProc("exec h_p_IFK3_ToERP_SellOutBackBill_UpdateStock " + omodel.HInterID.ToString());
                //更新订货库存量
                oCn.RunProc("exec h_p_IFK3_ToERP_SellOutBackBill_UpdateOrderStock " + omodel.HInterID.ToString());

                // Up to this point, the header insert used HDate as yyyy-MM-dd in the invariant
                // culture, and the server set HMakeDate with convert style 120. HBillStatus was
                // set to 2 with the maker as checker. The ERP insert, update and check procedures
                // and both stock updates have also run. Any exception on the way jumps to the
                // catch block.
                sReturn = "新增单据成功！";
                // Commit happens only after every step succeeded, so the header, the details and
                // the ERP and stock changes become visible together.
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Rollback undoes all writes in this transaction, including the delete of a
                // previous header with the same HInterID, before the exception is rethrown.
                this.oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each apostrophe. For
        /// example, a'b becomes a''b. A null becomes an empty string, which gives '' in the
        /// statement.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #endregion
        #endregion
    }
}
