/*
 * Loads one Gy_WorkProce row into a newly created omodel, looked up by HItemID or by HNumber. The
 * constructor sets the report title, the table key, the list query and three pieces of a drop-down
 * query. Each lookup returns false when no row matches. Otherwise it calls GetInfo, which copies
 * the first row of the result set.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using SQLHelper;
namespace DAL
{
	/// <summary>
	/// 加工程序
	/// </summary>
    public class ClsGy_WorkProce_View : DBUtility.ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();

        /// 系统参数MODEL
        public Model.ClsGy_WorkProce_Model omodel = new Model.ClsGy_WorkProce_Model();

        public ClsGy_WorkProce_View()
        {
            MvarReportTitle = "加工程序设置";
            MvarItemKey = "Gy_WorkProce";
            // Lists only rows whose HStopflag is 0, sorted by HItemID within this one string.
            SQLName = "Select HItemID,HNumber 加工程序代码,HName 加工程序 from Gy_WorkProce where HStopflag=0 Order by HItemID ";
            // The drop-down query returns at most 30 rows. Its WHERE clause and ORDER BY clause
            // are kept apart in SQLWhereForDown and SQLOrderForDown.
            SQLNameForDown = " Select top 30 HItemID,HNumber 加工程序代码,HName 加工程序 from Gy_WorkProce ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        public void Dispose()
        {
            // Only tells the garbage collector to skip finalization.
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
                // The ID goes between quotes in the WHERE clause. When no row is found the method
                // returns false and does not call GetInfo.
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
                // SqlText doubles quotes in the code before it is placed in the query.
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
                // A new model is made on each read, so any earlier omodel reference keeps its old
                // data.
                omodel = new ClsGy_WorkProce_Model();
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
                // HMakeTime is read back as a string through isStrNull, matching how the control
                // class writes it.
                omodel.HMakeTime = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeTime"]);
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
            // Returns an empty string for null and doubles each single quote.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

	}
}
