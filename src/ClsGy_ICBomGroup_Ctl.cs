/*
 * Writes BOM group records to Gy_ICBomGroup from the public oModel, which the caller fills before
 * calling AddNew or ModifyByID. Each write method runs its statements in one transaction on this
 * instance's ClsCN. After the main write it marks the parent row as non-leaf, and if a statement
 * throws it rolls back and rethrows. ModifyByID also needs HOldNumber set to the record's previous
 * code. HavParentCode looks for another active row with a given code and, on a match, overwrites
 * oModel.HItemID.
 */
using System;
using System.Data;
using System.Windows.Forms;

using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
	public class ClsGy_ICBomGroup_Ctl:ClsGy_Base_Ctl
	{
		#region 公共方法
		public  ClsGy_ICBomGroup_Ctl()
		{
            MvarItemKey = "Gy_ICBomGroup";
			MvarReportTitle="BOM组设置";

			// Field initializers run before this body, so this replaces the model created at
			// declaration.
			oModel=new ClsGy_ICBomGroup_Model();
		}

		/// <summary>
		/// The transaction state lives in this object, so BeginTran, RunProc, Commit and RollBack
		/// must all go through the same instance.
		/// </summary>
		private SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();

		public ClsGy_ICBomGroup_Model oModel=new ClsGy_ICBomGroup_Model();
		public string HOldNumber;//老代码

		/// <summary>
		/// Null becomes empty and each single quote is doubled, so it's is written as it''s.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
					+" Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"
					+oModel.HParentID+","
					+oModel.HLevel.ToString()+","
					+Convert.ToString(oModel.HEndFlag ? 1 : 0) +","
					+Convert.ToString(oModel.HStopflag ? 1 : 0)
					+",'"+SqlText(oModel.HRemark)+"')",ref ClsPub.sExeReturnInfo);
				// Clears the parent's leaf flag; e.g. adding a child under item 5 sets item 5's
				// HEndflag to 0. The commit only runs after both statements return.
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID+"",ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception e)
			{
				oCn.RollBack();
				throw e;
			}
		}
		public override bool ModifyByID(long sItemID)
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Update "+MvarItemKey+" set  "
					+" HNumber='"+SqlText(oModel.HNumber)+"',"
					+" HName='"+SqlText(oModel.HName)+"',"
					+" HShortNumber='"+SqlText(oModel.HShortNumber)+"',"
					+" HHelpCode='"+SqlText(oModel.HHelpCode)+"',"
					+" HLevel="+oModel.HLevel+"," 
					+" HParentID="+oModel.HParentID+"," 
					+" HEndflag="+Convert.ToString(oModel.HEndFlag ? 1 : 0) +"," 
					+" HStopflag="+Convert.ToString(oModel.HStopflag ? 1 : 0) +"," 
					+" HRemark= '"+SqlText(oModel.HRemark)+"'"
					+" Where HItemID="+sItemID+"",ref ClsPub.sExeReturnInfo);
				// Both codes are passed with a trailing dot, e.g. new code 01 and old code 02 go
				// as '01.' and '02.'; a null HOldNumber goes as '.'.
				oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlText(oModel.HNumber)+".','"+SqlText(HOldNumber)+".'",ref ClsPub.sExeReturnInfo);
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID+"",ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception e)
			{
				oCn.RollBack();
				throw e;
			}
		}
		public override bool HavParentCode(string sCode,long sItemID)
		{
			//功能描述：通过Number来获取一个数据集
			try
			{
				// The row being edited is excluded by ID, so a record never matches its own code.
				DataSet ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlText(sCode)+"' and HItemID<>"+sItemID+"",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count==0) return false;
				// The caller's model ID is replaced by the matching row's ID.
				oModel.HItemID=Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		#endregion
	}
}
