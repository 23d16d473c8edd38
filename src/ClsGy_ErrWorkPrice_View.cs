/*
 * Loads one Gy_ErrWorkPrice row into omodel by id or by number. It returns false when the query
 * gives no row and otherwise copies the first row through GetInfo. Unlike ClsGy_EntryComp_View,
 * GetInfo here converts most columns directly rather than through ClsPub helpers, so null columns
 * behave differently.
 */
using System;
using System.Windows.Forms;
using System.Data;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
	/// <summary>
	/// 异常工价设置视图类
	/// </summary>
	public class ClsGy_ErrWorkPrice_View:ClsGy_Base_View,IDisposable
	{
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public new Model.ClsGy_ErrWorkPrice_Model omodel = new Model.ClsGy_ErrWorkPrice_Model();

		public ClsGy_ErrWorkPrice_View() 
		{
			MvarReportTitle="异常工价设置";
			MvarItemKey="Gy_ErrWorkPrice";
			SQLName="Select HItemID,HNumber 异常工价代码,HName 异常工价项目 from Gy_ErrWorkPrice where HStopflag=0 Order by HItemID ";
		}

		private static string SqlText(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		public void Dispose() 
		{
			// Only suppresses finalization.
			GC.SuppressFinalize(this);
		}

		public override bool GetInfoByID(Int64 sItemID)
		{
			try
			{
				DataSet oDS = new DataSet();
				oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(oDS.Tables[0].Rows.Count == 0)
					return false;
				return GetInfo(oDS);
			}
			catch(Exception Error)
			{
				throw(Error);
			}
		}
		public override bool GetInfoByNumber(string sNumber)
		{
			try
			{
				DataSet oDS = new DataSet();
				// Stopped rows match too, and duplicate numbers resolve to the first row.
				oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(oDS.Tables[0].Rows.Count == 0)
					return false;
				return GetInfo(oDS);
			}
			catch(Exception Error)
			{
				throw(Error);
			}
		}
		public override bool GetInfo(DataSet DS)
		{
			try
			{
				omodel = new Model.ClsGy_ErrWorkPrice_Model();
				omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
				// DBNull.ToString() gives an empty string, and Trim drops surrounding spaces, e.g.
				// 'A01  ' becomes 'A01'.
				omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
				omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
				omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
				omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
				omodel.HPayMoney = ClsPub.isSingle(DS.Tables[0].Rows[0]["HPayMoney"]);
				// Convert.ToInt64 throws on DBNull, so a null HParentID or HLevel makes the whole
				// load fail.
				omodel.HParentID =Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel =Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
				// Unboxing with (bool) needs a real bit value; a DBNull here throws
				// InvalidCastException.
				omodel.HEndFlag =(bool)DS.Tables[0].Rows[0]["HEndFlag"];
				omodel.HStopflag =(bool)DS.Tables[0].Rows[0]["HStopflag"];
				omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				return true;
			}
			catch(Exception Error)
			{
				throw(Error);
			}
		}
 	}
}
