/*
 * Reads and checks barcode audit rows for stock-in and stock-out bills, working over the
 * KF_PonderationBillMain_Audit_Temp table and related views and stored procedures. Each method
 * builds SQL text, runs it through the shared oCn connection object, and returns a bool verdict, a
 * DataSet (null when no rows come back), or a filled omodel. String arguments are escaped with
 * SqlStr before they go inside quoted literals, while numeric ids are appended with ToString. The
 * quantity checks compare a requested quantity with two available quantities and report the
 * allowed amount through a ref parameter. Database errors are passed on to the caller, after any
 * ref outputs have been reset.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;


namespace DAL
{
    /// <summary>
    /// The constructor fills inherited settings: a report title, the item key that doubles as the
    /// table name in the single-row loaders, and a listing query.
    /// </summary>
    public class ClsKF_PonderationBillMain_Audit_Temp_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Holds the row most recently loaded by GetInfo, which replaces it on every call, so read
        /// it only after a load has returned true.
        /// </summary>
        public Model.ClsKF_PonderationBillMain_Audit_Temp omodel = new Model.ClsKF_PonderationBillMain_Audit_Temp();
        /// <summary>
        /// Shared by every method except CheckICInventory_FIFO_Tmp, which creates and closes its
        /// own local ClsCN that hides this field.
        /// </summary>
        private ClsCN oCn = new ClsCN();


        public ClsKF_PonderationBillMain_Audit_Temp_View()
        {
            MvarReportTitle = "出入库条码稽核临时表";
            // GetInfoByID and GetInfoByNumber put this value straight into their FROM clause, so
            // it must stay the exact table name.
            MvarItemKey = "KF_PonderationBillMain_Audit_Temp";
            // Lists every HItemID in ascending order.
            SQLName = "Select HItemID from KF_PonderationBillMain_Audit_Temp Order by HItemID ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; oCn is neither closed nor disposed here.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// SQL 字符串值 转义单引号
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        private static string SqlStr(string sValue)
        {
            // Doubles each single quote so the value stays inside one SQL literal, e.g. a'b
            // becomes a''b; null becomes an empty string rather than the text null.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 检查出入库 按 HSourceInterID 累计 - - 根据比对 库存与 单据 为准
        /// </summary>
        /// <param name="InterID">关联单据 InterID </param>
        /// <param name="sBillType">出库类型24 又 或 入库25</param>
        /// <param name="sBatchNo">批次号</param>
        /// <param name="sBarCode">条码号</param>
        /// <param name="sRelQty">关联条码 可用数量</param>
        /// <returns>返回 TRUE 表示 对比通过 FALSE 比对 失败</returns>
        public bool CheckQtyByBarCodeBill(Int64 InterID, string sBillType, string sBatchNo, string sBarCode, ref double sRelQty)
        {
            try
            {
                // The incoming sRelQty is also an input: it is sent as the last procedure
                // argument, formatted by double.ToString.
                DataSet Ds = oCn.RunProcReturn("exec h_p_Kf_CheckBarCodeQty " + InterID.ToString() + ",'" + SqlStr(sBillType) + "','" + SqlStr(sBatchNo) + "','" + SqlStr(sBarCode) + "'," + sRelQty.ToString(), "h_p_Kf_CheckBarCodeQty", ref ClsPub.sExeReturnInfo);

                // No rows back means the check passed; sRelQty keeps the value the caller sent in.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sRelQty = sRelQty;
                    return true;
                }

                double sValidQty = 0;

                // Any returned row means failure, and HQtyMust from the first row becomes the
                // quantity the caller may actually use, e.g. a request of 10 with HQtyMust 7 gives
                // false and sRelQty 7.
                sValidQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQtyMust"]);//可用数量

                sRelQty = sValidQty;

                return false;

            }
            catch (Exception ex)
            {
                // Resets the output to 0 before rethrowing, so a caller that catches the exception
                // does not act on a stale quantity.
                sRelQty = 0;

                throw ex;
            }

        }


        /// <summary>
        /// 检查 库存条码信息 - 出入库 条码是否 满足 库存条码
        /// </summary>
        /// <param name="sBarCode">条码号</param>
        /// <param name="HWHID">库存 HWHID</param>
        /// <param name="HSPID">库存 HSPID</param>
        /// <param name="sBatchNo">批次</param> 
        /// <param name="sQty">稽核 差异 数量</param>
        /// <param name="sRelQty">库存 存在数量</param>
        /// <returns></returns>
        public bool CheckQtyByBarCode(string sBarCode, Int64 HWHID, Int64 HSPID, string sBatchNo, double sQty, ref double sRelQty)

        {
            try
            {

                // Both lookups use the same barcode, warehouse id and place id, but only this
                // first one also filters by batch number.
                DataSet Ds = oCn.RunProcReturn("exec h_p_KF_ICInventory_WMS '" + SqlStr(sBarCode) + "'," + HWHID.ToString() + "," + HSPID.ToString() + ",'" + SqlStr(sBatchNo) + "'", "h_p_KF_ICInventory_WMS", ref ClsPub.sExeReturnInfo);

                // This second lookup ignores sBatchNo, so it can return stock from any batch of
                // the barcode.
                DataSet Ds2 = oCn.RunProcReturn("exec h_p_k3_icinventory '" + SqlStr(sBarCode) + "'," + HWHID.ToString() + "," + HSPID.ToString(), "h_p_k3_icinventory", ref ClsPub.sExeReturnInfo);

                // Both sources must return at least one row; if either is empty the result is
                // false with sRelQty 0, whatever sQty is.
                if (Ds.Tables[0].Rows.Count == 0 || Ds2.Tables[0].Rows.Count == 0)
                {
                    sRelQty = 0;

                    return false;

                }

                double sWMSQty = 0;//WMS库存 可用数量
                double sK3Qty = 0;//K3库存 可用数量


                // Only the first row of each result is read, so any further rows are ignored.
                sWMSQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]);//可用数量
                sK3Qty = ClsPub.isDoule(Ds2.Tables[0].Rows[0]["HQty"]);//可用数量


                // Taken together, the branches set sRelQty to the smallest of sQty, sWMSQty and
                // sK3Qty, and return true only when sQty fits within both. Examples: sQty 10,
                // sWMSQty 6, sK3Qty 8 gives 6 and false; sQty 10, sWMSQty 12, sK3Qty 8 gives 8 and
                // false; sQty 5 with both at 5 or more gives 5 and true.
                if (sQty > sWMSQty && sQty > sK3Qty)
                {
                    sRelQty = Math.Min(sWMSQty, sK3Qty);

                    return false;
                }

                if (sQty > sWMSQty && sQty <= sK3Qty)
                {
                    sRelQty = sWMSQty;

                    return false;
                }


                if (sQty <= sWMSQty && sQty > sK3Qty)
                {
                    sRelQty = sK3Qty;

                    return false;
                }

                // Reached only when sQty is no greater than either available quantity, so the full
                // requested amount is allowed.
                sRelQty = sQty;

                return true;

            }
            catch (Exception ex)
            {
                // Same reset-then-rethrow rule as the other quantity checks.
                sRelQty = 0;

                throw ex;
            }

        }


        /// <summary>
        /// 检查 库存条码信息 - 出入库 条码是否 满足 库存条码 根据 单据以及其他单据
        /// </summary>
        /// <param name="InterID">关联单据 InterID</param>
        /// <param name="sBillType">单据类型</param>
        /// <param name="sBarCode">条码号</param>
        /// <param name="HWHID">库存 HWHID</param>
        /// <param name="HSPID">库存 HSPID</param>
        /// <param name="sQty">出入库 扣架支</param>
        /// <param name="sRelQty">可用数量</param>
        /// <returns></returns>
        public bool CheckQtyByBarCode(Int64 InterID, string sBillType, string sBarCode, ref Int64 HWHID, ref Int64 HSPID, double sQty, ref double sRelQty)
        {
            try
            {

                // HWHID and HSPID are both inputs and outputs: the caller's values go into this
                // first procedure, and its first row then overwrites them.
                DataSet Ds = oCn.RunProcReturn("exec h_p_KF_ICInventory_WMS_GetWHAndSP_Audit " + InterID.ToString() + ",'" + SqlStr(sBillType) + "','" + SqlStr(sBarCode) + "'," + HWHID.ToString() + "," + HSPID.ToString(), "h_p_KF_ICInventory_WMS_GetWHAndSP_Audit", ref ClsPub.sExeReturnInfo);

                // With no first-stage row there is no location to look up, so the method returns
                // false with sRelQty 0 and leaves HWHID and HSPID as the caller passed them.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sRelQty = 0;

                    return false;

                }

                double sWMSQty = 0;//WMS库存 可用数量
                double sK3Qty = 0;//K3库存 可用数量

                DataSet Ds2;

                // HKFQty from this first row is the first available quantity in the comparison
                // below.
                sWMSQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HKFQty"]);//库区可用数量

                //库存 仓库 仓位
                HWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWhID"]);
                HSPID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSPID"]);


                // The second procedure must run after the assignments above, because it receives
                // the warehouse and place ids that the first procedure resolved, not the ones the
                // caller passed.
                Ds2 = oCn.RunProcReturn("exec h_p_K3_ICInventory_WMS_GetWHAndSP_Audit " + InterID.ToString() + ",'" + SqlStr(sBillType) + "','" + SqlStr(sBarCode) + "'," + HWHID.ToString() + "," + HSPID.ToString(), "h_p_K3_ICInventory_WMS_GetWHAndSP_Audit", ref ClsPub.sExeReturnInfo);

                // An empty second result also gives false with sRelQty 0, but HWHID and HSPID keep
                // the values already taken from the first result.
                if (Ds2.Tables[0].Rows.Count == 0)
                {
                    sRelQty = 0;

                    return false;
                }

                sK3Qty = ClsPub.isDoule(Ds2.Tables[0].Rows[0]["HKFQty"]);//库存实际可用 可用数量

                //判断逻辑
                if (sQty > sWMSQty && sQty > sK3Qty)
                {
                    // Same decision table as the other CheckQtyByBarCode overload: sRelQty ends up
                    // as min(sQty, sWMSQty, sK3Qty), and true only when sQty fits within both.
                    sRelQty = Math.Min(sWMSQty, sK3Qty);

                    return false;
                }

                if (sQty > sWMSQty && sQty <= sK3Qty)
                {
                    sRelQty = sWMSQty;

                    return false;
                }


                if (sQty <= sWMSQty && sQty > sK3Qty)
                {
                    sRelQty = sK3Qty;

                    return false;
                }

                sRelQty = sQty;

                return true;

            }
            catch (Exception ex)
            {
                sRelQty = 0;

                throw ex;
            }

        }





        /// <summary>
        /// 获取WMS 系统存在
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBarCode"></param>
        /// <returns></returns>
        public bool CheckInfoByBarCode_Audit(Int64 HInterID, string sBarCode)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("exec h_p_KF_CheckInfoByBarCode_Audit " + HInterID.ToString() + ",'" + SqlStr(sBarCode) + "'", "h_p_KF_CheckInfoByBarCode_Audit", ref ClsPub.sExeReturnInfo);

                // The result depends only on whether the procedure returns any row; the row
                // contents are not read.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                return true;



            }
            catch (Exception ex)
            {

                throw ex;
            }
        }


        #region	 基本信息查询

        /// <summary>
        /// 根据条件获取 表相关信息
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Returns false when nothing matches; otherwise the first row is copied into
                // omodel by GetInfo.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);

            }
            catch (Exception ex)
            {

                throw ex;

            }
        }



        /// <summary>
        /// 根据批次，工序号，及子仓仓位 获取 条码明细
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetInfoByID_View_Check(Int64 HInterID, string sBillType, string sWhere)
        {
            try
            {
                // sWhere is appended as raw SQL after a space, so callers must pass either an
                // empty string or a clause that starts with a connector such as and.
                DataSet Ds = oCn.RunProcReturn("Select * from h_v_KF_PonderationBillMain_Audit_Temp_Wh_SP Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlStr(sBillType) + "' " + sWhere, "h_v_KF_PonderationBillMain_Audit_Temp_Wh_SP", ref ClsPub.sExeReturnInfo);

                // An empty result comes back as null rather than as an empty DataSet, so callers
                // must check for null before reading Tables.
                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// 检查 完整
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetInfoByID_View_CheckStcok(Int64 HInterID, string sBillType, string sWhere)
        {
            try
            {
                // Only HInterID and sBillType reach the procedure; whatever it returns is handed
                // back as is, and null when there are no rows.
                DataSet Ds = oCn.RunProcReturn("exec h_p_KF_PonderationBillMain_Audit_Temp_CheckStock " + HInterID.ToString() + ",'" + SqlStr(sBillType) + "'", "h_p_KF_PonderationBillMain_Audit_Temp_CheckStock", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }


        /// <summary>
        /// 检查批次 先进先出
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetInfoByID_View_FIFO(Int64 HInterID, string sBillType, string sWhere)
        {
            try
            {
                // Filters the view by bill id and bill type, then appends sWhere as raw SQL after
                // a space.
                DataSet Ds = oCn.RunProcReturn("select * from  h_v_Kf_ICInventory_FIFO_Tmp Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlStr(sBillType) + "' " + sWhere, "h_v_Kf_ICInventory_FIFO_Tmp", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// 检查批次 先进先出
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="HMaterID"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetInfoByID_View_FIFO(Int64 HInterID, string sBillType, Int64 HMaterID, string sWhere)
        {
            try
            {
                // Here sWhere is appended straight after the HMaterID number with no separating
                // space, so a non-empty clause must begin with its own leading space.
                DataSet Ds = oCn.RunProcReturn("select * from  h_v_Kf_ICInventory_FIFO_Tmp_New Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlStr(sBillType) + "'  and HMaterID=" + HMaterID.ToString() + sWhere, "h_v_Kf_ICInventory_FIFO_Tmp_New", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// 获取条码 信息
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="HMaterID"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetBarCodeByID_View(Int64 HInterID, string sBillType, Int64 HMaterID, string sWhere)
        {
            try
            {
                // Rows with zero HQty are left out. sWhere follows HMaterID with no space, as in
                // the FIFO overload.
                DataSet Ds = oCn.RunProcReturn("Select * from KF_PonderationBillMain_Audit_Temp Where HQty<>0 and HInterID=" + HInterID.ToString() + " and HBillType='" + SqlStr(sBillType) + "' and HMaterID=" + HMaterID.ToString() + sWhere + "", "KF_PonderationBillMain_Audit_Temp", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// 获取条码 信息
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="HMaterID"></param>
        /// <param name="HWhID"></param>
        /// <param name="HSPID"></param>
        /// <param name="HSCWhID"></param>
        /// <param name="HSCSPID"></param>
        /// <param name="HBatchNo"></param>
        /// <param name="HSourceInterID"></param>
        /// <param name="HSourceEntryID"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetBarCodeByID_View(Int64 HInterID, string sBillType, Int64 HMaterID, Int64 HWhID, Int64 HSPID, Int64 HSCWhID, Int64 HSCSPID, string HBatchNo, Int64 HSourceInterID, Int64 HSourceEntryID, string sWhere)
        {
            try
            {
                // An empty HBatchNo makes the batch test true for every row through the or clause,
                // so all batches match; otherwise only that batch matches. Rows are grouped per
                // batch, barcode, both warehouse ids and both place ids, and HQty is summed, e.g.
                // two rows of 3 and 4 for the same barcode and location give one row with HQty 7.
                DataSet Ds = oCn.RunProcReturn("Select HBatchNo,HBarCode,HWHID,HStockPlaceID,HSCWHID,HOutStockPlaceID,sum(HQty) HQty from KF_PonderationBillMain_Audit_Temp Where HQty<>0 and HInterID=" + HInterID.ToString() + " and HBillType='" + SqlStr(sBillType) + "' and HMaterID=" + HMaterID.ToString() + " and (HBatchNo='" + SqlStr(HBatchNo) + "' or '" + SqlStr(HBatchNo) + "' ='') and HSourceInterID=" + HSourceInterID.ToString() + " and HSourceEntryID=" + HSourceEntryID.ToString() + sWhere + " Group by HBatchNo,HBarCode,HWHID,HStockPlaceID,HSCWHID,HOutStockPlaceID", "KF_PonderationBillMain_Audit_Temp", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// 根据条码获取 表相关信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Matches on HBarCode; if several rows share the barcode, GetInfo loads only the
                // first.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HBarCode='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);

            }
            catch (Exception ex)
            {

                throw ex;

            }
        }


        /// <summary>
        /// 根据 查询条件 获取 Model里面的对象   
        /// </summary>
        /// <param name="Ds"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Builds a fresh model before copying, so no field carries over from an earlier
                // load; if a column is missing, the indexer throws after omodel has already been
                // replaced, leaving it partly filled.
                omodel = new Model.ClsKF_PonderationBillMain_Audit_Temp();

                // Reads only the first row. isLong, isStrNull, isDoule and isBool turn each column
                // value into the model's field types.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HProcID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HProcID"]);


                omodel.HWhID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWhID"]);
                omodel.HSCWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HStockPlaceID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HStockPlaceID"]);
                omodel.HOutStockPlaceID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HOutStockPlaceID"]);
                omodel.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"]);

                omodel.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]);
                omodel.HPieceQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HPieceQty"]);
                omodel.HAddr = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddr"]);
                omodel.HAuditFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HAuditFlag"]);

                omodel.HSourceBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceEntryID"]);


                return true;


            }
            catch (Exception ex)
            {

                throw ex;

            }
        }

        #endregion



        /// <summary>
        /// 根据 单据获取 条码 信息  - 绑定 合并客户 出货单以用 是否 存在多个客户
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetCusAndBarCodeByID_View(Int64 HInterID, string sWhere)
        {
            try
            {
                // No bill type filter here: rows are selected by HInterID alone, plus any raw
                // sWhere, which needs its own leading space.
                DataSet Ds = oCn.RunProcReturn("Select * from h_v_K3_GetCusAndBarCodeList Where HInterID=" + HInterID.ToString() + sWhere, "h_v_K3_GetCusAndBarCodeList", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }



        /// <summary>
        /// 根据单据ID  查询 单据条码信息
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetInfoByID_View(Int64 HInterID, string sBillType, string sWhere)
        {
            try
            {
                // Same pattern as the other view readers: bill id and escaped bill type, then
                // sWhere appended raw after a space.
                DataSet Ds = oCn.RunProcReturn("Select * from h_v_KF_PonderationBillMain_Audit_Temp Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlStr(sBillType) + "' " + sWhere, "h_v_KF_PonderationBillMain_Audit_Temp", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// 获取SUM 数据
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetInfoByID_View_Sum(Int64 HInterID, string sBillType, string sWhere)
        {
            try
            {
                // Reads the summed view with the same filters as GetInfoByID_View, so the same
                // sWhere clause works with both.
                DataSet Ds = oCn.RunProcReturn("Select * from h_v_KF_PonderationBillMain_Audit_Temp_Sum Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlStr(sBillType) + "' " + sWhere, "h_v_KF_PonderationBillMain_Audit_Temp_Sum", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }


        /// <summary>
        /// 脱机存储 离线生单
        /// </summary>
        /// <param name="sBillType"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetInfoByID_View(string sBillType, string sWhere)
        {
            try
            {
                // No HInterID filter: every offline row of the bill type is returned unless sWhere
                // narrows it.
                DataSet Ds = oCn.RunProcReturn("Select * from h_v_KF_PonderationBillMain_Audit_Temp_OffLine Where  HBillType='" + SqlStr(sBillType) + "' " + sWhere, "h_v_KF_PonderationBillMain_Audit_Temp_OffLine", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }


        /// <summary>
        /// 根据单据信息 将数据 从 称重磅单表中抽取数据到 出入库条码稽核表
        /// </summary>
        /// <param name="sBillType"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetKF_PonderationBillMain_Audit_TempList(string sBillType, string sWhere)
        {
            try
            {
                // Unlike the view readers, sWhere here is escaped and passed as a quoted string
                // argument, so it is handed to the procedure as a value and not added to this
                // statement.
                DataSet Ds = oCn.RunProcReturn("exec  h_p_KF_GetPonderationBillMain_Audit_TempList '" + SqlStr(sBillType) + "','" + SqlStr(sWhere) + "'", "h_p_KF_GetPonderationBillMain_Audit_TempList", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }


        /// <summary>
        /// 换箱核查 获取换箱核查单 置换 条码数据
        /// </summary>
        /// <param name="sBillType"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetKF_PonderationBillMain_Audit_TempList_ChangeBox(string sBillType, string sWhere)
        {
            try
            {
                // sWhere is escaped and passed as a string argument, as in
                // GetKF_PonderationBillMain_Audit_TempList.
                DataSet Ds = oCn.RunProcReturn("exec  h_p_KF_GetPonderationBillMain_Audit_TempList_ChangeBox '" + SqlStr(sBillType) + "','" + SqlStr(sWhere) + "'", "h_p_KF_GetPonderationBillMain_Audit_TempList_ChangeBox", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        #region 库存条码准确性检查

        /// <summary>
        /// 获取存货结构
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetMaterByBarCode_View(string sWhere)
        {
            try
            {
                // The filter text goes to the procedure as one escaped string argument.
                DataSet Ds = oCn.RunProcReturn(" exec h_p_KF_ICInventory_BarCodeMater_Main '" + SqlStr(sWhere) + "'", "h_p_KF_ICInventory_BarCodeMater_Main", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;


            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// 获取条码结构  - 条码
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet GetICInventoryByBarCode_View(string sWhere)
        {
            try
            {
                // Same calling pattern as GetMaterByBarCode_View, with the sub procedure.
                DataSet Ds = oCn.RunProcReturn(" exec h_p_KF_ICInventory_BarCodeMater_Sub '" + SqlStr(sWhere) + "'", "h_p_KF_ICInventory_BarCodeMater_Sub", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        //条码绑定容器
        public DataSet GetMaterByBarCodeSP_View(string sWhere)
        {
            try
            {
                // Filter text is passed as one escaped string argument; null when no rows.
                DataSet Ds = oCn.RunProcReturn(" exec h_p_KF_ICInventory_BarCodeSP_Sub '" + SqlStr(sWhere) + "'", "h_p_KF_ICInventory_BarCodeSP_Sub", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
        public DataSet GetICInventoryByBarCodeSP_View(string sWhere)
        {
            try
            {
                // Same calling pattern, with the main procedure for the container binding.
                DataSet Ds = oCn.RunProcReturn(" exec h_p_KF_ICInventory_BarCodeSP_Main '" + SqlStr(sWhere) + "'", "h_p_KF_ICInventory_BarCodeSP_Main", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }


        /// <summary>
        /// 根据条码获取 库存条码 信息
        /// </summary>
        /// <param name="sBarCode"></param>
        /// <param name="sHWHID">库位ID</param>
        /// <param name="sHSPID">仓位ID</param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet Get_ICInventoryByBarCodeList(string sBarCode, Int64 sHWHID, Int64 sHSPID, string sWhere)
        {
            try
            {
                // Only the barcode, warehouse id and place id are sent to the procedure.
                DataSet Ds = oCn.RunProcReturn("exec h_p_KF_ICInventoryByBarCodeList '" + SqlStr(sBarCode) + "'," + sHWHID.ToString() + "," + sHSPID.ToString(), "h_p_KF_ICInventoryByBarCodeList", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;


            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// 根据 HMaterID 获取 库存信息
        /// </summary>
        /// <param name="sHMaterID"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataSet Get_ICInventoryByMaterID(Int64 sHMaterID, string sWhere)
        {
            try
            {
                // Only the material id is sent to the procedure.
                DataSet Ds = oCn.RunProcReturn("exec h_p_KF_ICInventoryByMaterID " + sHMaterID.ToString(), "h_p_KF_ICInventoryByMaterID", ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return null;

                return Ds;


            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        #endregion

        #region 中间表逻辑检查

        /// <summary>
        /// 检查出入库条码稽核临时表 KF_ICInventory_FIFO_Tmp 逻辑是否 满足 错误
        /// </summary>
        /// <param name="InterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckICInventory_FIFO_Tmp(Int64 InterID, string sBillType, ref string sReturn)
        {
            // A new local connection object, closed and disposed before each normal return, so the
            // shared field is not used here.
            ClsCN oCn = new ClsCN();
            try
            {

                DataSet Ds = oCn.RunProcReturn("exec h_p_Kf_ICInventory_FIFO_Tmp_Check " + InterID.ToString() + ",'" + SqlStr(sBillType) + "'", "h_p_Kf_ICInventory_FIFO_Tmp_Check", ref ClsPub.sExeReturnInfo);

                // An empty result is treated as failure, with a fixed message in sReturn.
                if (Ds.Tables[0].Rows.Count == 0 || Ds == null)
                {
                    oCn.CnClose();
                    oCn.CnDispose();

                    sReturn = "null未知错误";

                    return false;

                }

                // The procedure reports through its first row: a value of 1 in column 0 means
                // failure, and column 1 carries the message copied to sReturn; any other value
                // counts as success.
                if (ClsPub.isDoule(Ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.CnClose();
                    oCn.CnDispose();

                    sReturn = ClsPub.isStrNull(Ds.Tables[0].Rows[0][1]);

                    return false;
                }


                oCn.CnClose();
                oCn.CnDispose();

                sReturn = "正常！";

                return true;


            }
            catch (Exception ex)
            {
                // sReturn receives the exception text before the exception is rethrown, so a
                // caller that catches it still has a message.
                sReturn = ex.Message;

                throw ex;
            }

        }


        /// <summary>
        /// 检查不重复的条码 称重
        /// </summary>
        /// <param name="InterID"></param>
        /// <param name="sBillType"></param>
        /// <param name="sVDAPack"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckQtyByVDAPack(Int64 InterID, string sBillType, string sVDAPack, ref string sReturn)
        {
            try
            {
                // Sums HQty for one pack of one bill, grouped by HVDAQty, so rows with the same
                // expected VDA quantity collapse into one total.
                DataSet Ds = oCn.RunProcReturn("select sum(HQty) HQty,HVDAQty from  KF_PonderationBillMain_Audit_Temp "
                    + " where HInterID=" + InterID.ToString() + " and HBillType='" + SqlStr(sBillType) + "' and HVDAPack='"
                    + SqlStr(sVDAPack) + "' group by HVDAQty", "KF_PonderationBillMain_Audit_Temp", ref ClsPub.sExeReturnInfo);



                // No rows for the pack returns false and leaves sReturn as the caller passed it.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                double Qty = 0;
                double VDAQty = 0;

                // Only the first group is compared. If the pack's rows carry more than one HVDAQty
                // value, the other groups are not checked.
                Qty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]);
                VDAQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HVDAQty"]);

                // Exact double comparison: e.g. rows of 10, 10 and 5 against HVDAQty 25 pass,
                // while 24.999 against 25 fails.
                if (Qty != VDAQty)
                {
                    sReturn = "本托数量与 VDA数量不一致！";

                    return false;
                }


                sReturn = "正常";

                return true;

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
        #endregion
    }
}
