/*
 * Reads one Gy_WorkItem row, by HItemID or by HNumber, into a new omodel. It also sets the report
 * title, the table key and the list query held in SQLName. Both lookups return false when no row
 * matches. Otherwise they pass the result set to GetInfo, which copies the first row field by
 * field.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using SQLHelper;
namespace DAL
{
	/// <summary>
	/// 工作项目
	/// </summary>
    public class ClsGy_WorkItem_View : DBUtility.ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();

        /// 系统参数MODEL
        public Model.ClsGy_WorkItem_Model omodel = new Model.ClsGy_WorkItem_Model();

        public ClsGy_WorkItem_View()
        {
            MvarReportTitle = "工作项目";
            MvarItemKey = "Gy_WorkItem";
            // The list shows only rows whose HStopflag is 0, sorted by HItemID. The ORDER BY is
            // part of this single string.
            SQLName = "Select HItemID,HNumber 工作项目代码,HName 工作项目 from Gy_WorkItem where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; this method releases nothing else.
            GC.SuppressFinalize(this);
        }
		#region 公共子方法

		/// <summary>
		/// 根据ID取系统参数的详细数据（单条）
		/// </summary>
		/// <param name="sItemID">具体的ID编号</param>
		public override  bool GetInfoByID(long sItemID)
		{
			try
			{
                // The numeric ID is written between quotes in the WHERE clause. Exceptions from
                // the query are rethrown unchanged.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count == 0)
					return false;
				return GetInfo(ds);
			}
            catch (Exception ex)
            {
                throw ex;
            }
        }
		/// <summary>
		/// 根据数字标识取系统参数的详细数据（单条）
		/// </summary>
		/// <param name="sNumber">具体的数字标识</param>
		public override  bool GetInfoByNumber(string sNumber)
		{
			try
			{
                // The code goes through SqlText, so any quote in it is doubled before it is placed
                // in the WHERE clause.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count == 0)
					return false;
				return GetInfo(ds);
			}
            catch (Exception ex)
            {
                throw ex;
            }
        }

		/// <param name="Ds">系统参数的详细数据信息</param>
		public override bool GetInfo(DataSet Ds)
		{
			try
			{
                // A new model is created on every read. Any reference held to the previous omodel
                // keeps its old values.
                omodel = new ClsGy_WorkItem_Model();
                // Only row 0 is read, and any further rows in the result set are ignored. The
                // method returns true once every field has been copied.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag =ClsPub.isBool( Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HEnglishName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
		#endregion

        /// <summary>转义SQL字符串中的单引号。</summary>
        private static string SqlText(string sValue)
        {
            // Null becomes an empty string and each single quote is doubled, so a'b becomes a''b.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

	}
}
