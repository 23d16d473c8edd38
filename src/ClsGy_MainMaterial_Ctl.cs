/*
 * Saves material records to the table named by MvarItemKey, taking every column value from oModel.
 * Inserts and edits each run inside a transaction on oCn. Each edit also calls h_p_Gy_UpdateNumber
 * and sets the parent's HEndflag to 0 before committing. Any failure rolls back everything and
 * rethrows. HavParentCode finds an active row, other than the given ID, that has the given number.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data;
using DBUtility;
namespace DAL
{
	public class ClsGy_MainMaterial_Ctl :ClsGy_Base_Ctl
	{
		SQLHelper.ClsCN oCn=new ClsCN();
		public Model.ClsGy_MainMaterial_Model oModel=new Model.ClsGy_MainMaterial_Model();

		public ClsGy_MainMaterial_Ctl()
		{
			MvarItemKey="Gy_MainMaterial";
			MvarReportTitle="材质";
			oModel=new ClsGy_MainMaterial_Model();
		}

		/// <summary>
		/// Number before editing. ModifyByID sends it to h_p_Gy_UpdateNumber, so assign it before
		/// calling that method.
		/// </summary>
		public string HOldNumber;

		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// Text values are passed through ClsSqlLiteral.Esc, and flags are written as 1 or
				// 0. For example, HStopflag true becomes 1.
				oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  " + 
					"Values('" + ClsSqlLiteral.Esc(oModel.HNumber) + "','" + ClsSqlLiteral.Esc(oModel.HName) + "','" + ClsSqlLiteral.Esc(oModel.HHelpCode) + "','" + ClsSqlLiteral.Esc(oModel.HShortNumber) + "'," + 
					oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + 
					Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlLiteral.Esc(oModel.HRemark) + "')",
					ref ClsPub.sExeReturnInfo);
					// Setting the parent's HEndflag to 0 records that it now has a child. An
					// HParentID that matches no row changes nothing.
					oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(),
					ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception ex)
			{
				oCn.RollBack();
				throw ex;
			}
		}

		public override bool ModifyByID(long sItemID)
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Update " + MvarItemKey + " " + 
					"set  HNumber='" + ClsSqlLiteral.Esc(oModel.HNumber) + "',HName='" + ClsSqlLiteral.Esc(oModel.HName) + "',HShortNumber='" + ClsSqlLiteral.Esc(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlLiteral.Esc(oModel.HHelpCode) + "'," + 
					"HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + 
					"HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" +  ClsSqlLiteral.Esc(oModel.HRemark) + "' " + 
					"Where HItemID=" + sItemID.ToString(),
					ref ClsPub.sExeReturnInfo);
				// Runs after the row update and inside the same transaction. It sends '<new>.' and
				// '<old>.', so 10 and 09 become '10.' and '09.'.
				oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlLiteral.Esc(oModel.HNumber) + ".','" + ClsSqlLiteral.Esc(HOldNumber) + ".'",
					ref ClsPub.sExeReturnInfo);
				// Marks the parent as a non-leaf; only the parent named in oModel is touched.
				oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(),
					ref ClsPub.sExeReturnInfo);

				oCn.Commit();
				return true;
			}
			catch(Exception ex)
			{
				oCn.RollBack();
				throw ex;
			}
		}

		public override bool HavParentCode(string sCode,long sItemID)
		{
			try
			{
				DataSet ds=oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlLiteral.Esc(sCode) + "' and HItemID<>" + sItemID.ToString(),MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count == 0)
					return false;
				// The first match's ID is copied into oModel.HItemID, overwriting its value.
				oModel.HItemID=Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
				return true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
	}
}
