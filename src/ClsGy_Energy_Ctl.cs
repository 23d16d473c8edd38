/*
 * Writes records of the Gy_Energy table from oModel as a tree in which each row names its parent
 * by HParentID. AddNew and ModifyByID run their statements in one transaction on oCn, rolling back
 * and rethrowing on any error. Both finish by marking the parent as not an end node (HEndflag=0).
 * Callers fill oModel, and for ModifyByID also HOldNumber, before the call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;
namespace DAL
{
	public class ClsGy_Energy_Ctl:ClsGy_Base_Ctl
	{
		private SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();

		public ClsGy_Energy_Model oModel = new ClsGy_Energy_Model();

		/// <summary>
		/// Holds the number before editing; ModifyByID passes it to h_p_Gy_UpdateNumber alongside
		/// the new one.
		/// </summary>
		public string HOldNumber;

		public ClsGy_Energy_Ctl()
		{
			MvarItemKey="Gy_Energy";
			MvarReportTitle="能源项目设置";
			oModel =new ClsGy_Energy_Model();
		}

		private static string SqlText(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}

		public override bool AddNew()
		{

			try
			{
				oCn.BeginTran();
				// Booleans are written as 1 or 0, text is escaped by SqlText, and numbers are
				// written bare.
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  "+
					"Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+","+oModel.HLevel.ToString()+","+
					Convert.ToString(oModel.HEndFlag==true?1:0)+","+Convert.ToString(oModel.HStopflag==true?1:0)+",'"+SqlText(oModel.HRemark)+"')",ref ClsPub.sExeReturnInfo);
				// Runs after the insert in the same transaction, so the parent stops being an end
				// node only if the new row was stored. A parent ID with no matching row updates
				// nothing.
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception Ex)
			{
				oCn.RollBack();
				throw Ex;
			}
		}
		
		public override bool ModifyByID(long sItemID)
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Update "+MvarItemKey+" set  HNumber='"+SqlText(oModel.HNumber)+
					"',HName='"+SqlText(oModel.HName)+
					"',HShortNumber='"+SqlText(oModel.HShortNumber)+
					"',HHelpCode='"+SqlText(oModel.HHelpCode)+
					"',HLevel="+oModel.HLevel.ToString()+
					",HParentID="+oModel.HParentID.ToString()+
					",HEndflag="+Convert.ToString(oModel.HEndFlag==true?1:0)+
					",HStopflag="+Convert.ToString(oModel.HStopflag==true?1:0)+
					",HRemark= '"+SqlText(oModel.HRemark)+"' Where HItemID="+sItemID.ToString(),ref ClsPub.sExeReturnInfo);
				// A trailing dot is appended to both the new and the old number before they are
				// passed with the table name.
				oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+
					"','"+SqlText(oModel.HNumber)+".','"+SqlText(HOldNumber)+".'",ref ClsPub.sExeReturnInfo);
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception Ex)
			{
				oCn.RollBack();
				throw Ex;
			}
		}

		public override bool HavParentCode(string sCode,long sItemID)
		{
			try
			{
				// Looks for another active row carrying sCode, excluding sItemID itself. On a
				// match, its ID is written into oModel.HItemID, replacing the value there.
				DataSet DS =oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlText(sCode)+"' and HItemID<>"+sItemID.ToString() ,MvarItemKey,ref ClsPub.sExeReturnInfo );
				if (DS.Tables[0].Rows.Count==0){return false;}
				oModel .HItemID=System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
				return true;
			}
			catch(Exception Ex)
			{throw Ex;}

		}
	}
}
