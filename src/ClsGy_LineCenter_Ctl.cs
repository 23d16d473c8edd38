/*
 * Writes line-center records to the table named by MvarItemKey. The constructor sets that key, and
 * every statement here uses it as its table name. AddNew and ModifyByID take their values from
 * oModel and run all their statements in one transaction on oCn. On any error they roll back and
 * rethrow. Callers fill oModel first, and set HOldNumber too before ModifyByID. HavParentCode only
 * reads: it reports whether another active row already uses a given number.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data;
using DBUtility;
namespace DAL
{
	public class ClsGy_LineCenter_Ctl :ClsGy_Base_Ctl
	{
		SQLHelper.ClsCN oCn=new ClsCN();
		public Model.ClsGy_LineCenter_Model oModel=new Model.ClsGy_LineCenter_Model();

		public ClsGy_LineCenter_Ctl()
		{
			MvarItemKey="Gy_LineCenter";
			MvarReportTitle="产线中心设置";
			oModel=new ClsGy_LineCenter_Model();
		}

		/// <summary>
		/// Number the record had before editing. ModifyByID passes it to h_p_Gy_UpdateNumber, so
		/// set it before that call; a null value is escaped to an empty string and sent as '.'.
		/// </summary>
		public string HOldNumber;

		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// Booleans are written as 1 or 0, so HEndFlag true and HStopflag false become the
				// values 1,0.
				oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  " + 
					"Values('" + ClsSqlLiteral.Esc(oModel.HNumber) + "','" + ClsSqlLiteral.Esc(oModel.HName) + "','" + ClsSqlLiteral.Esc(oModel.HHelpCode) + "','" + ClsSqlLiteral.Esc(oModel.HShortNumber) + "'," + 
					oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + 
					Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlLiteral.Esc(oModel.HRemark) + "')",
					ref ClsPub.sExeReturnInfo);
					// Clears HEndflag on the parent now that it has a child. If no row has HItemID
					// equal to HParentID, no row is changed.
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
				// Sends the new and old numbers, each with a period appended. For example, HNumber
				// 0102 and HOldNumber 0101 go out as '0102.' and '0101.'.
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
				// Puts the matching row's ID into oModel.HItemID, replacing what the model held.
				// When several rows match, the first one returned is used.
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
