/*
 * Reads one Gy_WorkStation row, chosen by HItemID or by HNumber, into a new omodel. The
 * constructor sets the report title, the table key, the list query with its separate sort, and the
 * pieces of a drop-down query. Both lookups return false when nothing matches. Otherwise GetInfo
 * copies the first row field by field.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using SQLHelper;
namespace DAL
{
	/// <summary>
	/// 工位
	/// </summary>
    public class ClsGy_WorkStation_View : DBUtility.ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();

        /// 系统参数MODEL
        public Model.ClsGy_WorkStation_Model omodel = new Model.ClsGy_WorkStation_Model();

        public ClsGy_WorkStation_View()
        {
            MvarReportTitle = "工位设置";
            MvarItemKey = "Gy_WorkStation";
            // Only rows with HStopflag 0 are listed. The sort is kept in SQLOrder rather than in
            // this string.
            SQLName = "Select HItemID,HNumber 工位代码,HName 工位 from Gy_WorkStation where HStopflag=0 ";
            SQLOrder = " Order by HNumber  ";
            // The drop-down returns at most 30 rows, filtered by SQLWhereForDown and sorted by
            // SQLOrderForDown, which are kept as separate strings.
            SQLNameForDown = " Select top 30 HItemID,HNumber 工位代码,HName 工位 from Gy_WorkStation ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; no other resource is released.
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
                // The ID is written between quotes. When no row is found the method returns false
                // without calling GetInfo.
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
                // The code passes through SqlText so that a quote in it is doubled.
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
                // A new model on each read leaves any earlier omodel reference unchanged.
                omodel = new ClsGy_WorkStation_Model();
                // Only row 0 is copied, and other rows are ignored.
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
            // Gives an empty string for null and doubles every single quote.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

	}
}
