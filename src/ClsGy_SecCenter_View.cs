/*
 * Reads one service-center record from Gy_SecCenter into the public omodel field, and provides the
 * pick-list query. A lookup by ID or by number selects all columns through the private ClsCN
 * connection and returns false on an empty result. Otherwise it passes the DataSet to GetInfo,
 * which replaces omodel with values taken from the first row. A false result leaves omodel as it
 * was.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using SQLHelper;
using Pub_Class;
namespace DAL
{
	/// <summary>
	/// 服务中心准备类
	/// </summary>
	public class ClsGy_SecCenter_View:ClsGy_Base_View
	{
        /// <summary>
        /// Exposes the most recently loaded record; it is replaced only when a lookup finds a row.
        /// </summary>
        public ClsGy_SecCenter_Model omodel = new ClsGy_SecCenter_Model();
		private  ClsCN oCn = new ClsCN();
		public ClsGy_SecCenter_View()
		{
			MvarReportTitle="服务中心设置";
			MvarItemKey="Gy_SecCenter";
            // Only rows not marked stopped are listed, ordered by HItemID, with the code and name
            // columns given Chinese display captions.
            SQLName = "Select HItemID,HNumber 服务中心代码,HName 服务中心 from Gy_SecCenter" +
                " where HStopflag=0 Order by HItemID ";
		}

		/// <summary>
		/// 释放资源
		/// </summary>
		public void  Dispose()
		{
			GC.SuppressFinalize(this);
		}

        private static string SqlText(string sValue)
        {
            // Each single quote becomes two so the text stays inside the surrounding quotes, e.g.
            // A'B turns into A''B.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet ds;
                // The ID is placed in quotes, so the database compares HItemID with a string
                // literal.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);
            }
            catch (System.Exception ex)
            {
                throw ex; //获取信息发生异常
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet ds;
                // If more than one row has this number, only the first row returned is used.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);
            }
            catch (System.Exception ex)
            {
                throw ex; //获取信息发生异常
            }
        }

        public override bool GetInfo(DataSet Ds)
		{
			try
			{
                // Starting from a new model ensures that values from a previous record cannot leak
                // into this one.
                omodel = new ClsGy_SecCenter_Model();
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

                // HOfficeID is the one column read here beyond the shared tree fields.
                omodel.HOfficeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HOfficeID"]);
				return true;
			}
			catch (System.Exception ex)
			{
				throw ex;			//查询出错
			}
		}
    
	}
}
