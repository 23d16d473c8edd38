/*
 * Loads one barcode record from the database into in-memory models, either from the base barcode
 * table or from one of two views that add joined names. Each lookup builds a SELECT string and
 * runs it through oCn. It returns false when no row matches, and otherwise hands the DataSet to
 * GetInfo or GetInfo_View, which copy the first row into omodel or omodel_View. Callers read the
 * result from those public fields after a true return, so each successful lookup replaces whatever
 * the previous one left there. Errors from the query or from the copy reach the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 条码档案管理
    /// </summary>
    public class ClsGy_BarCodeBill_View : ClsGy_Base_View
    {
        /// <summary>
        /// Filled by GetInfo from the base table and replaced with a fresh instance on every call,
        /// so callers should read it again after each lookup rather than keep a reference.
        /// </summary>
        public Model.ClsGy_BarCodeBill_WMS_Model omodel = new Model.ClsGy_BarCodeBill_WMS_Model();
        /// <summary>
        /// Filled by GetInfo_View from either view; besides the IDs it holds joined names such as
        /// material, unit, supplier, department and warehouse.
        /// </summary>
        public Model.ClsGy_BarCodeBill_WMS_Model_View omodel_View = new Model.ClsGy_BarCodeBill_WMS_Model_View();

        /// <summary>
        /// Runs every query in this class, and each call also writes status text into the shared
        /// ClsPub.sExeReturnInfo field passed by reference.
        /// </summary>
        public SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// 报表标题及单据类型
        /// </summary>
        public ClsGy_BarCodeBill_View()
        {
            // MvarItemKey doubles as the table name in GetInfoByID and GetInfoByNumber, so
            // changing it changes which table those queries read.
            MvarReportTitle = "条码档案设置";
            MvarItemKey = "Gy_BarCodeBill"; //项目名，档案全称
            // The list query shows only records with HStopflag 0, ordered by HItemID, with the
            // code and name columns renamed for display.
            SQLName = "Select HItemID,HNumber 条码档案代码,HName 条码档案 from Gy_BarCodeBill where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only suppresses finalization; nothing is released here and oCn is left as it is.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. AB'C
        /// becomes AB''C; null passes through as null, which string concatenation turns into an
        /// empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 按记录ID取得一个档案的所有信息
        /// </summary>
        /// <param name="sItemID">ID</param>
        /// <returns>结果</returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            System.Data.DataSet ds;

            try
            {
                // The numeric ID is placed in quotes, e.g. ID 42 gives ...Where HItemID='42'; it
                // needs no escaping because it comes from an Int64.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                // Returning here keeps omodel unchanged, and it has to happen before GetInfo
                // because GetInfo reads Rows[0] without checking that a row exists.
                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 按记录编号取得一个档案的所有信息
        /// </summary>
        /// <param name="sNumber">编号</param>
        /// <returns>结果</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            System.Data.DataSet ds;

            try
            {
                // Matches on HBarCode, not on the HNumber column shown in SQLName, and escapes the
                // value with SqlText because it arrives as free text.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HBarCode='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                // If several rows share the barcode, only the first one reaches omodel.
                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 将DataSet转入实例
        /// </summary>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new instance is created first so that fields from an earlier record never
                // carry over; if a column is missing, the DataRow indexer throws partway through
                // and omodel stays partly filled.
                omodel = new Model.ClsGy_BarCodeBill_WMS_Model();
                // The caller must pass a DataSet whose first table has at least one row and every
                // column read below.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                omodel.HBarCodeType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCodeType"]);
                omodel.HBatchNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBatchNo"]);
                omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]);
                omodel.HSupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HSourceBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillNo"]);
                omodel.HSourceBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HMTONo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMTONo"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 按记录编号取得一个档案的所有信息
        /// </summary>
        /// <param name="sNumber">编号</param>
        /// <returns>结果</returns>
        public bool GetInfoByNumber_View(string sNumber)
        {
            System.Data.DataSet ds;

            try
            {
                // Same barcode match as GetInfoByNumber, but against a view, so the result carries
                // the looked-up names and goes into omodel_View rather than omodel.
                ds = oCn.RunProcReturn("Select * from h_v_Gy_BarCodeBill Where HBarCode='" + SqlText(sNumber) + "'", "h_v_Gy_BarCodeBill", ref ClsPub.sExeReturnInfo);

                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo_View(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 按记录编号取得一个档案的所有信息 for report
        /// </summary>
        /// <param name="sNumber">编号</param>
        /// <returns>结果</returns>
        public bool GetInfoForReportByNumber_View(string sNumber)
        {
            System.Data.DataSet ds;

            try
            {
                // Uses a report-specific view with the same GetInfo_View copy, so this view must
                // expose every column GetInfo_View reads, or the copy throws.
                ds = oCn.RunProcReturn("Select * from h_v_Gy_BarCodeBillForReport Where HBarCode='" + SqlText(sNumber) + "'", "h_v_Gy_BarCodeBillForReport", ref ClsPub.sExeReturnInfo);

                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo_View(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 将DataSet转入实例
        /// </summary>
        /// <returns></returns>
        public bool GetInfo_View(DataSet Ds)
        {
            try
            {
                // Fresh instance on each call, for the same reason as in GetInfo; omodel is not
                // touched here.
                omodel_View = new Model.ClsGy_BarCodeBill_WMS_Model_View();

                omodel_View.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel_View.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                omodel_View.HBarCodeType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCodeType"]);
                omodel_View.HBatchNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBatchNo"]);
                omodel_View.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                omodel_View.HMaterNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaterNumber"]);
                omodel_View.HMaterName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaterName"]);
                omodel_View.HMaterModel = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaterModel"]);
                omodel_View.HUnitID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HUnitID"]);
                omodel_View.HUnitName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HUnitName"]);
                omodel_View.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]);
                omodel_View.HinitQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HinitQty"]);
                omodel_View.HSupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSupID"]);
                omodel_View.HSupName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSupName"]);
                omodel_View.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"]);
                omodel_View.HGroupName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HGroupName"]);
                omodel_View.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel_View.HDeptName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HDeptName"]);
                omodel_View.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel_View.HSourceBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillNo"]);
                omodel_View.HBarCodeStatus = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCodeStatus"]);
                omodel_View.HSourceBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillType"]);
                omodel_View.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceInterID"]);
                omodel_View.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceEntryID"]);
                // The column names HWhID and HWhName differ in case from the model properties;
                // DataRow lookup falls back to a case-insensitive match, so the view's columns are
                // still found.
                omodel_View.HWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWhID"]);
                omodel_View.HWHName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HWhName"]);
                omodel_View.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                omodel_View.HInstructID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInstructID"]);
                omodel_View.HInstructNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInstructNo"]);
                omodel_View.HSeOrderBillID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSeOrderBillID"]);
                omodel_View.HSeOrderBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSeOrderBillNo"]);
                omodel_View.HAuxPropID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HAuxPropID"]);
                omodel_View.HAuxPropName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAuxPropName"]);
                omodel_View.HMTONo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMTONo"]);
                omodel_View.HSTOCKORGID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSTOCKORGID"]);
                omodel_View.HOWNERID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HOWNERID"]);

                // Returns true only after every column is copied; any failure throws instead of
                // returning false.
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
