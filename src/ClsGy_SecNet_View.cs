/*
 * Fills the public omodel field with one service-outlet record from Gy_SecNet, and defines the
 * list query for choosing outlets. GetInfoByID and GetInfoByNumber query the table through the
 * private ClsCN connection and return false if nothing matches. If a row exists, they delegate to
 * GetInfo, which builds a new model from the first row of the DataSet.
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
	/// 服务网点准备类
	/// </summary>
	public class ClsGy_SecNet_View:ClsGy_Base_View
	{
        /// <summary>
        /// Keeps the record from the last successful lookup; a miss does not clear it.
        /// </summary>
        public ClsGy_SecNet_Model omodel = new ClsGy_SecNet_Model();
		private  ClsCN oCn = new ClsCN();
		public ClsGy_SecNet_View()
		{
			MvarReportTitle="服务网点设置";
			MvarItemKey="Gy_SecNet";
            // Filters out stopped outlets and orders by HItemID; the Chinese aliases become the
            // displayed column headings.
            SQLName = "Select HItemID,HNumber 服务网点代码,HName 服务网点 from Gy_SecNet" +
                " where HStopflag=0 Order by HItemID ";
		}

		/// <summary>
		/// 释放资源
		/// </summary>
		public void  Dispose()
		{
			// Suppresses finalization only; nothing else, including oCn, is released here.
			GC.SuppressFinalize(this);
		}

        private static string SqlText(string sValue)
        {
            // Returns the value with every single quote doubled, for use between quotes in SQL; a
            // null input returns null.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet ds;
                // Because sItemID is an Int64, its text holds only digits and an optional minus
                // sign.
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
                // Matches HNumber exactly; with duplicate numbers, the first row returned wins.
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
                // A new model is built each time, so fields absent from this row cannot keep
                // earlier values.
                omodel = new ClsGy_SecNet_Model();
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

                // Beyond the common tree fields, only HOfficeID is added.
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
