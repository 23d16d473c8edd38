/*
 * Loads one Gy_BarCodeCheckType record into the public omodel. GetInfoByID, GetInfoByNumber and
 * GetInfoByName each run a Select * with a single filter, return false when no row comes back, and
 * otherwise hand the DataSet to GetInfo, which builds a fresh model from the first row. The
 * constructor fills inherited fields with the table key, a web view name, a report title and SQL
 * text pieces that this file itself never reads.
 */
using System;
using System.Linq;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
namespace DAL
{
    /// <summary>
    /// 档案视图类
    /// </summary>
    public class ClsGy_BarCodeCheckType_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// 档案模型
        /// </summary>
        public Model.ClsGy_BarCodeCheckType_Model omodel = new Model.ClsGy_BarCodeCheckType_Model();
        #region 事务对象
        private ClsCN oCn = new ClsCN();
        #endregion
        /// <summary>
        /// 档案视图数据库访问类。
        /// </summary>
        public ClsGy_BarCodeCheckType_View()
        {
            ViewNameForWeb = "h_v_Gy_BarCodeCheckType_ForWeb";
            MvarReportTitle = "条码验证方式设置";
            MvarItemKey = "Gy_BarCodeCheckType";
            // Lists only active rows (HStopflag=0) ordered by HItemID, with the number and name
            // columns given display aliases.
            SQLName = "Select HItemID,HNumber 条码验证方式代码,HName 条码验证方式 from Gy_BarCodeCheckType where HStopflag=0 Order by HItemID ";
            // The ForNew and ForDown pieces carry their own leading spaces; joined as select,
            // where, order they read Select top 30 ... from Gy_BarCodeCheckType where HStopflag=0
            // Order by HNumber, i.e. at most 30 active rows sorted by number.
            SQLNameForNew = " Select top 30 HItemID,HNumber 条码验证方式代码,HName 条码验证方式 from Gy_BarCodeCheckType ";
            SQLOrderForNew = "  Order by HNumber ";
            SQLWhereForNew = "   where HStopflag=0 ";
            SQLNameForDown = " Select top 30 HItemID,HNumber 条码验证方式代码,HName 条码验证方式 from Gy_BarCodeCheckType ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 释放资源。
        /// </summary>
        public void Dispose()
        {
            // Only tells the garbage collector to skip finalization; oCn and omodel are left as
            // they are.
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 通过内码获取单据。
        /// </summary>
        /// <param name="sItemID">单据内码。</param>
        /// <returns>true 或 false。</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                //单据主体
                DataSet Ds = new DataSet();
                // The ID is placed inside quotes, e.g. HItemID='42', so the database converts the
                // text for the comparison.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // This check must stay ahead of GetInfo, which reads Rows[0] without checking and
                // would throw on an empty table.
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        /// <summary>
        /// 通过单据号取得单据。
        /// </summary>
        /// <param name="sNumber">单据号</param>
        /// <returns>true 或 false。</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds = new DataSet();
                // Exact match with no HStopflag filter, so stopped records are found too.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        /// <summary>
        /// 通过名称获取单据，注意重名问题。
        /// </summary>
        /// <param name="sName">名称。</param>
        /// <returns>true 或 false。</returns>
        public override bool GetInfoByName(string sName)
        {
            try
            {
                //单据主体
                DataSet Ds = new DataSet();
                // Names are not limited to one row; with duplicates only the first row returned is
                // loaded, and without ORDER BY the database decides which row that is.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + SqlText(sName) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        /// <summary>
        /// 获取单据
        /// </summary>
        /// <param name="Ds">单据主体数据集。</param>
        /// <returns>true 或 false。</returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model on each call keeps values of a previously loaded record from
                // surviving.
                omodel = new Model.ClsGy_BarCodeCheckType_Model();
                // Each column is read by name from the first row through a ClsPub converter; a
                // result lacking one of these columns makes the DataRow indexer throw
                // ArgumentException, which is rethrown.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HUseFlag = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HUseFlag"]);
                omodel.HMakeTime = ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeTime"]);
                omodel.HMakeEmp = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeEmp"]);
                return true;
            }
            catch (Exception er)
            {
                throw er;
            }
        }
    }
}
