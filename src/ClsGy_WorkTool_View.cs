/*
 * Loads one Gy_WorkTool record into the public omodel: GetInfoByID and GetInfoByNumber each query
 * by one column, return false when no row comes back, and otherwise pass the DataSet to GetInfo,
 * which copies the first row into a new model. The constructor sets the table key, title and SQL
 * pieces for a full active list and a top-30 list; it sets no ForNew pieces or web view name, and
 * this class does not override GetInfoByName.
 */
using System;
using System.Linq;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsGy_WorkTool_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// 档案模型
        /// </summary>
        public Model.ClsGy_WorkTool_Model omodel = new Model.ClsGy_WorkTool_Model();
        #region 事务对象
        private ClsCN oCn = new ClsCN();
        #endregion
        /// <summary>
        /// 档案视图数据库访问类。
        /// </summary>
        public ClsGy_WorkTool_View()
        {
            MvarReportTitle = "加工治夹具设置";
            MvarItemKey = "Gy_WorkTool";
            SQLName = "Select HItemID,HNumber 加工治夹具代码,HName 加工治夹具 from Gy_WorkTool where HStopflag=0 Order by HItemID ";
            // Joined as select, where, order, these give at most 30 active tools sorted by
            // HNumber.
            SQLNameForDown = " Select top 30 HItemID,HNumber 加工治夹具代码,HName 加工治夹具 from Gy_WorkTool ";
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
            // Only suppresses finalization; nothing else is released.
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
                // The ID is quoted, e.g. HItemID='42', and the database converts it for the
                // comparison.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Guards GetInfo, which reads Rows[0] unconditionally and would throw on an empty
                // table.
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
                // Exact number match, stopped rows included.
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
        /// 获取单据
        /// </summary>
        /// <param name="Ds">单据主体数据集。</param>
        /// <returns>true 或 false。</returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model per call keeps no values from a previously loaded record.
                omodel = new Model.ClsGy_WorkTool_Model();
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
                // HMakeTime is read as a string, matching how the control class writes it as
                // quoted text.
                omodel.HMakeTime = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeTime"]);
                return true;
            }
            catch (Exception er)
            {
                throw er;
            }
        }
    }
}
