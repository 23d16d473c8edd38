/*
 * Fills omodel with one material record from the table named by MvarItemKey, found by ID or by
 * number. A lookup that finds no row returns false. A lookup that finds rows hands them to
 * GetInfo, which reads only the first. SQLName is the list query over rows with HStopflag 0.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data;
using DBUtility;


namespace DAL
{
	public class ClsGy_MainMaterial_View : ClsGy_Base_View
	{
		SQLHelper.ClsCN oCn=new ClsCN();
		public Model.ClsGy_MainMaterial_Model omodel=new Model.ClsGy_MainMaterial_Model();

		public ClsGy_MainMaterial_View()
		{
			MvarReportTitle="材质";
			MvarItemKey="Gy_MainMaterial";
			SQLName="Select HItemID,HNumber 材质代码,HName 材质名称 from Gy_MainMaterial where HStopflag=0 Order by HItemID ";
		}

		/// <summary>
		/// Does nothing except suppress finalization.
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
				// No HStopflag filter, so stopped materials are returned too.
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
				// Replaces omodel with a new object so stale fields cannot remain. Columns are
				// read by name.
				omodel=new Model.ClsGy_MainMaterial_Model();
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
