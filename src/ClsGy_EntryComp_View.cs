/*
 * Loads one branch-company row from Gy_EntryComp into omodel, either by id or by number. Both
 * lookups return false on an empty result and otherwise call GetInfo, which fills a new
 * ClsGy_EntryComp_Model from the first row and returns true. Errors are rethrown to the caller.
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
	/// 分公司设置视图类
	/// </summary>
	public class ClsGy_EntryComp_View:ClsGy_Base_View,IDisposable
	{
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Declared with new, so it hides the base class's omodel; code that uses a ClsGy_Base_View
        /// reference reads the base field, not the one GetInfo fills.
        /// </summary>
        public new  Model.ClsGy_EntryComp_Model omodel = new Model.ClsGy_EntryComp_Model();
		public ClsGy_EntryComp_View() 
		{
			MvarReportTitle="分公司设置";
			MvarItemKey="Gy_EntryComp";
			// Lists the non-stopped rows in HItemID order, with Chinese aliases for the number and
			// name columns.
			SQLName="Select HItemID,HNumber 分公司代码,HName 分公司项目 from Gy_EntryComp where HStopflag=0 Order by HItemID ";
		}

		private static string SqlText(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		public void Dispose() 
		{
			// Only suppresses finalization; nothing is released.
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
				// Stopped rows are not excluded, and duplicate numbers yield the first row
				// returned.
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
		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				// Each call builds a fresh model from row 0 using the ten columns below; an empty
				// table makes Rows[0] throw.
				omodel = new Model.ClsGy_EntryComp_Model();
				omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag =ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
				return true;
			}
			catch(Exception Error)
			{
				throw(Error);
			}
		}
	}
}
