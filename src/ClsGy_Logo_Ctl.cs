/*
 * Saves brand records to the table named by MvarItemKey using the values in oModel. AddNew inserts
 * a row and then marks its parent as a non-leaf. ModifyByID updates the row, calls
 * h_p_Gy_UpdateNumber with the new and old numbers, and marks the parent again. Each of the two
 * runs in one transaction that is rolled back and rethrown on failure. HavParentCode checks
 * whether the number is used by another active row.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data;
using DBUtility;
namespace DAL
{
	public class ClsGy_Logo_Ctl :ClsGy_Base_Ctl
	{
		SQLHelper.ClsCN oCn=new ClsCN();
		public Model.ClsGy_Logo_Model oModel=new Model.ClsGy_Logo_Model();

		public ClsGy_Logo_Ctl()
		{
			MvarItemKey="Gy_Logo";
			MvarReportTitle="品牌";
			oModel=new ClsGy_Logo_Model();
		}

		/// <summary>
		/// Previous number of the edited record. It must be set before ModifyByID, because that
		/// method sends it to h_p_Gy_UpdateNumber.
		/// </summary>
		public string HOldNumber;

		public override bool AddNew()
		{
			try
			{
				// Both statements share this transaction, so the insert and the parent update are
				// committed or rolled back together.
				oCn.BeginTran();
				oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  " + 
					"Values('" + ClsSqlLiteral.Esc(oModel.HNumber) + "','" + ClsSqlLiteral.Esc(oModel.HName) + "','" + ClsSqlLiteral.Esc(oModel.HHelpCode) + "','" + ClsSqlLiteral.Esc(oModel.HShortNumber) + "'," + 
					oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + 
					Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlLiteral.Esc(oModel.HRemark) + "')",
					ref ClsPub.sExeReturnInfo);
					// A new child makes its parent a non-leaf, so the parent's HEndflag is set to
					// 0.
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
				// Both numbers get a trailing period, so 05 and 04 are passed as '05.' and '04.'.
				oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlLiteral.Esc(oModel.HNumber) + ".','" + ClsSqlLiteral.Esc(HOldNumber) + ".'",
					ref ClsPub.sExeReturnInfo);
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
				// Side effect: oModel.HItemID is overwritten with the first matching row's ID.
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
