/*
 * Saves market-counter records to the table named by MvarItemKey from oModel. This includes
 * HOfficeID in addition to the common columns. AddNew and ModifyByID each run in one transaction
 * on oCn and roll back and rethrow if any statement fails. ModifyByID needs HOldNumber set
 * beforehand for h_p_Gy_UpdateNumber. HavParentCode looks for another active row that uses the
 * same number.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data;
using DBUtility;
namespace DAL
{
	public class ClsGy_Market_Ctl :ClsGy_Base_Ctl
	{
		SQLHelper.ClsCN oCn=new ClsCN();
		public Model.ClsGy_Market_Model oModel=new Model.ClsGy_Market_Model();

		public ClsGy_Market_Ctl()
		{
			MvarItemKey="Gy_Market";
			MvarReportTitle="商城专柜设置";
			oModel=new ClsGy_Market_Model();
		}

		public string HOldNumber;

		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// HOfficeID is written unquoted as a numeric value after HRemark.
				oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HOfficeID)  " + 
					"Values('" + ClsSqlLiteral.Esc(oModel.HNumber) + "','" + ClsSqlLiteral.Esc(oModel.HName) + "','" + ClsSqlLiteral.Esc(oModel.HHelpCode) + "','" + ClsSqlLiteral.Esc(oModel.HShortNumber) + "'," + 
					oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + 
					Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlLiteral.Esc(oModel.HRemark) + "'," + oModel.HOfficeID.ToString() + ")",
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

		public override bool ModifyByID(long sItemID)
		{
			try
			{
				oCn.BeginTran();
				// HOfficeID is updated along with the common columns.
				oCn.RunProc("Update " + MvarItemKey + " " + 
					"set  HNumber='" + ClsSqlLiteral.Esc(oModel.HNumber) + "',HName='" + ClsSqlLiteral.Esc(oModel.HName) + "',HShortNumber='" + ClsSqlLiteral.Esc(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlLiteral.Esc(oModel.HHelpCode) + "'," + 
					"HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + 
					"HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HOfficeID=" + oModel.HOfficeID.ToString() + ",HRemark= '" +  ClsSqlLiteral.Esc(oModel.HRemark) + "' " + 
					"Where HItemID=" + sItemID.ToString(),
					ref ClsPub.sExeReturnInfo);
				// Appends a period to both numbers, so 20 and 19 are sent as '20.' and '19.'. A
				// null HOldNumber is sent as '.'.
				oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlLiteral.Esc(oModel.HNumber) + ".','" + ClsSqlLiteral.Esc(HOldNumber) + ".'",
					ref ClsPub.sExeReturnInfo);
				// Sets the parent's HEndflag to 0 after the edit, inside the same transaction.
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
				// Stores the first matching row's ID in oModel.HItemID, replacing the model's
				// value.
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
