/*
 * Loads one line-center record into omodel from the table named by MvarItemKey, looked up by ID,
 * number or name. Each lookup returns false when no row matches. Otherwise it passes its DataSet
 * to GetInfo, which maps only the first row. SQLName holds the listing query: rows with HStopflag
 * 0, ordered by HItemID, with aliased column headers.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data;
using DBUtility;


namespace DAL
{
	public class ClsGy_LineCenter_View : ClsGy_Base_View
	{
		SQLHelper.ClsCN oCn=new ClsCN();
		public Model.ClsGy_LineCenter_Model omodel=new Model.ClsGy_LineCenter_Model();

		public ClsGy_LineCenter_View()
		{
			MvarReportTitle="产线中心设置";
			MvarItemKey="Gy_LineCenter";
			SQLName="Select HItemID,HNumber 产线中心代码,HName 产线中心 from Gy_LineCenter where HStopflag=0 Order by HItemID ";
		}

		/// <summary>
		/// Only suppresses finalization; it releases no connection or other resource.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public override bool GetInfoByID(long sItemID)
		{
			try
			{
				DataSet ds=oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count == 0)
					return false;
				return GetInfo(ds);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public override bool GetInfoByNumber(string sNumber)
		{
			try
			{
				// Has no HStopflag filter, unlike SQLName, so stopped rows are found as well.
				DataSet ds=oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlLiteral.Esc(sNumber) + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count == 0)
					return false;
				return GetInfo(ds);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public override bool GetInfoByName(string sNumber)
		{
			try
			{
				// Filters on HName, even though the argument is named sNumber.
				DataSet ds=oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + ClsSqlLiteral.Esc(sNumber) + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count == 0)
					return false;
				return GetInfo(ds);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				// A new model replaces omodel, so no value from an earlier lookup is kept. Columns
				// are read by name, and a column missing from the result throws.
				omodel=new Model.ClsGy_LineCenter_Model();
				omodel.HItemID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
				return true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
	}
}
