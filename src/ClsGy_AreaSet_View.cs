/*
 * Loads one area record from table Gy_AreaSet into the public omodel field, looking it up either
 * by its numeric key or by its code. GetInfoByID and GetInfoByNumber each run a Select * query
 * through the private oCn helper and return false when no row comes back. Otherwise they hand the
 * DataSet to GetInfo, which builds a fresh model from the first row. Callers should read omodel
 * only after one of these lookups returns true. The constructor fills the inherited settings:
 * table key, report title, web view name and the SQLName list query.
 */
using System;
using System.Data;
using Model;
using SQLHelper;
using Pub_Class;

namespace DAL
{
 	public class ClsGy_AreaSet_View:DBUtility.ClsGy_Base_View
	{
        /// <summary>
        /// Replaced, not updated, by each successful GetInfo call; after a lookup that returns
        /// false it still holds the previous record.
        /// </summary>
        public Model.ClsGy_AreaSet_Model omodel = new Model.ClsGy_AreaSet_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		/// <summary>
		/// 构造函数
		/// </summary>
		public ClsGy_AreaSet_View()
		{
            this.ViewNameForWeb = "h_v_Gy_AreaSet_ForWeb";
            MvarReportTitle = "地区设置";
            MvarItemKey = "Gy_AreaSet";
     
            // Each label is appended right after HNumber or HName with one space, so it becomes
            // that column's alias; only rows with HStopflag=0 are listed, ordered by HItemID.
            SQLName = "Select HItemID,HNumber " + "地区代码" + ",HName " + "地区" + " from Gy_AreaSet where HStopflag=0 Order by HItemID ";
		}
        /// <summary>
        /// 不能使用析构函数(Destructors)在C# 中释放非托管资源，否则会出现不可预知的结果
        /// 释放资源过程如下
        /// </summary>
        public void Dispose()
        {     
            //不自动调用释放对象函数
            GC.SuppressFinalize(this);
        }
        /// <summary>
		/// 根据主键取得一条信息
		/// </summary>
		/// <param name="sItemID">根据主键取得一条信息</param>
        /// <returns>返回true或false</returns>
        public override bool GetInfoByID(long sItemID)
		{
			try
			{
				// The id is written inside quotes, so HItemID is compared with a literal such as
				// '42'. MvarItemKey serves both as the table name and as the name passed for the
				// result table.
				DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID+"'" ,MvarItemKey,ref ClsPub.sExeReturnInfo);
                // No row means no match: omodel is left untouched and false is returned.
                if (Ds.Tables[0].Rows.Count == 0) { return false; }
				this.GetInfo(Ds);
                return true;
			}
            catch (System.Exception ex)
			{
				throw ex;
			}
        }
        /// <summary>
        /// 根据编码取得一条信息
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns>返回true或false</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // There is no HStopflag filter here, so a stopped area can still be found by its
                // code even though SQLName leaves it out.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) { return false; }
                this.GetInfo(Ds);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 取得一条信息
        /// </summary>
        /// <returns>返回true或false</returns>
        public override bool GetInfo(DataSet Ds)
        {
			try
			{
                // A new instance is created first, so no field from an earlier record survives.
                omodel = new Model.ClsGy_AreaSet_Model();

                // Only the first row is read, and any further matching rows are ignored. A missing
                // column or an empty table makes these indexers throw, and the catch passes that
                // on.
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

                omodel.HEnglishName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);

                return true;
            }
            catch (System.Exception ex)
			{
                
                throw ex;
			}
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string s)
        {
            // Doubles every single quote so the value stays inside its quoted SQL literal, for
            // example a'b becomes a''b. Null stays null, and string concatenation then turns it
            // into an empty literal ''.
            return s == null ? null : s.Replace("'", "''");
        }
    }//End Class
}//End namespace
