/*
 * Reads a brand record from the table named by MvarItemKey into omodel. The lookup is by ID or by
 * number, and GetInfo maps only the first row of the result. SQLName lists rows with HStopflag 0,
 * ordered by HItemID.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data;
using DBUtility;


namespace DAL
{
	public class ClsGy_Logo_View : ClsGy_Base_View
	{
		SQLHelper.ClsCN oCn=new ClsCN();
		public Model.ClsGy_Logo_Model omodel=new Model.ClsGy_Logo_Model();

		public ClsGy_Logo_View()
		{
			MvarReportTitle="品牌";
			MvarItemKey="Gy_Logo";
			SQLName="Select HItemID,HNumber 品牌代码,HName 品牌名称 from Gy_Logo where HStopflag=0 Order by HItemID ";
		}

		/// <summary>
		/// Releases nothing; it only suppresses finalization.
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
				// Stopped rows match here too, because there is no HStopflag condition.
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

		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				// Starting from a new model keeps values from a previous lookup out of this one.
				omodel=new Model.ClsGy_Logo_Model();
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
