/*
 * Loads one record of table Gy_ComKind into the public omodel field, either by key or by code.
 * Both lookups query through the private oCn helper and return false when nothing matches.
 * Otherwise they pass the DataSet to GetInfo, which builds a new model from the first row. The
 * constructor sets the table key, the report title and SQLName, which lists active rows with
 * labelled columns.
 */
using System;
using System.Data;
using Model;
using SQLHelper;
using Pub_Class;
namespace DAL
{
 	 public class ClsGy_ComKind_View:DBUtility.ClsGy_Base_View
	{
        /// <summary>
        /// Holds the record from the latest successful lookup; a lookup that finds nothing leaves
        /// it unchanged.
        /// </summary>
        public Model.ClsGy_ComKind_Model omodel = new Model.ClsGy_ComKind_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
		/// 构造函数
		/// </summary>
		public ClsGy_ComKind_View()
		{
            MvarReportTitle = "公司性质设置";
            MvarItemKey = "Gy_ComKind";
           
            // The two labels are aliases placed after HNumber and HName; only HStopflag=0 rows
            // appear, in HItemID order.
            SQLName = "Select HItemID,HNumber " + "公司性质代码" + ",HName " + "公司性质" + " from Gy_ComKind where HStopflag=0 Order by HItemID ";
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
				// Compares HItemID with a quoted literal, e.g. '3'.
				DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID+"'" ,MvarItemKey,ref ClsPub.sExeReturnInfo);
                // With no match, GetInfo is never called and false is returned.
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
                // Stopped rows are also searched, unlike in SQLName.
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
                // A new model means earlier values never mix with this record.
                omodel = new Model.ClsGy_ComKind_Model();

                // Reads only row 0. A missing column raises an exception, which the catch passes
                // to the caller.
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
            // Doubles quotes, so a'b becomes a''b; null stays null.
            return s == null ? null : s.Replace("'", "''");
        }
    }//End Class
}//End namespace
